/*
 * Copies UIHintController's skip recharge fraction, times 100, onto the attached Slider every
 * frame, so a 0 to 1 fraction fills a 0 to 100 slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class MGSkipBtn : MonoBehaviour
{
	private Slider slider;

	public void SetSkipProgress(float percent)
	{
		slider.value = percent * 100f;
	}

	private void Awake()
	{
		slider = GetComponent<Slider>();
	}

	private void Update()
	{
		SetSkipProgress(UIHintController.Instance._skipRechargePercentage);
	}
}
