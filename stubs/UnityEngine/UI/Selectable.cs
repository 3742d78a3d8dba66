// Stand-in for Unity's UI controls (UnityEngine.UI Selectable, Button, Toggle, Slider, InputField):
// they keep their state, a Button calls its onClick listeners when clicked, and a Toggle in a group
// switches the group's others off.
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
		private bool _isOn;
		private ToggleGroup _group;

		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value) return;
				_isOn = value;
				// In a group the last toggle that is on stays on (Unity's allowSwitchOff off), and one
				// switched on switches the others off.
				if (_group == null || !_isOn && _group.toggles.Exists(t => t._isOn)) return;
				_isOn = true;
				foreach (Toggle other in _group.toggles)
					if (other != this) other.isOn = false;
			}
		}

		/// <summary>The group this toggle belongs to, as the scene sets it.</summary>
		public ToggleGroup group
		{
			get { return _group; }
			set
			{
				_group = value;
				if (value != null) value.toggles.Add(this);
			}
		}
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
