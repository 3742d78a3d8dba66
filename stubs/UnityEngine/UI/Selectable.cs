// Stand-in for Unity's UI controls (UnityEngine.UI Selectable, Button, Toggle, Slider, InputField):
// they keep their state, and a Button calls its onClick listeners when clicked.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		public Selectable()
		{
			interactable = true;
		}

		public bool interactable { get; set; }

		/// <summary>There is no keyboard focus to move here.</summary>
		public void Select()
		{
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField]
		private ButtonClickedEvent _onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return _onClick; }
		}

		/// <summary>A left click on an enabled, interactable, active button calls onClick.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			if (!interactable || !enabled || !gameObject.activeInHierarchy)
				return;
			_onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; }
	}

	public class Slider : Selectable
	{
		private float _minValue;
		private float _maxValue = 1f;
		private float _value;

		public float minValue
		{
			get { return _minValue; }
			set { _minValue = value; this.value = _value; }
		}

		public float maxValue
		{
			get { return _maxValue; }
			set { _maxValue = value; this.value = _value; }
		}

		/// <summary>Kept within minValue..maxValue.</summary>
		public float value
		{
			get { return _value; }
			set { _value = Mathf.Clamp(value, _minValue, _maxValue); }
		}
	}

	public class InputField : Selectable
	{
		private string _text = "";

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>There is no keyboard focus here.</summary>
		public void ActivateInputField()
		{
		}
	}
}
