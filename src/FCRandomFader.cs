/*
 * Makes a sprite's alpha drift between a low band and a high band at random speeds. Each fixed
 * step after the start delay eases the alpha toward a target, draws a new target in the other band
 * once within 0.05 of it, and draws a new speed when the scheduled time passes.
 */
using UnityEngine;

public class FCRandomFader : MonoBehaviour
{
	public bool m_isPaused;

	[SerializeField]
	protected float m_startDelay;

	[SerializeField]
	protected float m_maxAlpha = 1;
	[SerializeField]
	protected float m_minAlpha;
	[SerializeField]
	protected float m_alphaRandomizer = 0.1f;
	[SerializeField]
	protected float m_minAlphaSpeed = 0.3f;
	[SerializeField]
	protected float m_maxAlphaSpeed = 0.5f;
	[SerializeField]
	protected float m_minTimeToNewAlphaSpeed = 3.0f;
	[SerializeField]
	protected float m_maxTimeToNewAlphaSpeed = 5.0f;
	protected float m_targetAlpha;
	/// <summary>
	/// Starts at zero, so the first active step draws a speed at once.
	/// </summary>
	protected float m_newAlphaSpeedFireTime;

	protected float m_currentAlphaSpeed = 1;
	protected SpriteRenderer m_sprite;

	protected void Start()
	{
		m_sprite = GetComponent<SpriteRenderer>();

		ChangeTargetAlpha();
	}


	protected virtual void FixedUpdate()
	{
		if (m_isPaused)
		{
			return;
		}

		if (m_startDelay > 0)
		{
			m_startDelay -= Time.deltaTime;
		}
		else
		{
			if (Mathf.Abs(m_targetAlpha - m_sprite.color.a) <= 0.05f)
			{
				ChangeTargetAlpha();
			}

			if (Time.time >= m_newAlphaSpeedFireTime)
			{
				ChangeAlphaSpeed();
			}


			m_sprite.color = SetColor();
		}
	}
	
	public float MMaxAlpha {
		get {
			return m_maxAlpha;
		}
		set {
			m_maxAlpha = value;
			// The target is scaled rather than redrawn: a target of 0.95 becomes 0.475 when the
			// maximum is set to 0.5.
			m_targetAlpha *= value;
		}
	}

	protected void ChangeTargetAlpha()
	{
		// With the defaults (max 1, randomizer 0.1, min 0), alpha 0.95 is at least 0.9, so the
		// next target falls in 0 to 0.1; alpha 0.4 gives a target in 0.9 to 1.
		if (m_sprite.color.a >= (MMaxAlpha - m_alphaRandomizer))
		{
			m_targetAlpha = UnityEngine.Random.Range(m_minAlpha, m_minAlpha + m_alphaRandomizer);
		}
		else
		{
			m_targetAlpha = UnityEngine.Random.Range(MMaxAlpha - m_alphaRandomizer, MMaxAlpha);
		}
		if (name == "Sun")
			Debug.Log (m_targetAlpha);
	}

	protected void ChangeAlphaSpeed()
	{
		m_currentAlphaSpeed = UnityEngine.Random.Range(m_minAlphaSpeed, m_maxAlphaSpeed);
		m_newAlphaSpeedFireTime = UnityEngine.Random.Range(Time.time + m_minTimeToNewAlphaSpeed, Time.time + m_maxTimeToNewAlphaSpeed);
	}

	protected virtual Color SetColor()
	{
		// Lerp moves a fixed share of the remaining gap each step, so the fade slows near the
		// target; with a 0.02 fixed step and speed 0.4 that share is 0.008.
		return new Color(m_sprite.color.r,m_sprite.color.g, m_sprite.color.b ,Mathf.Lerp(m_sprite.color.a, m_targetAlpha, Time.deltaTime * m_currentAlphaSpeed));
	}

}
