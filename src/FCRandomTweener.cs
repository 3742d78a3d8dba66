/*
 * Swings an object's z rotation back and forth between a random negative angle and a random
 * positive angle, easing with SmoothDampAngle and redrawing the easing time at random intervals
 * after a start delay. Unity reports z in 0 to 360, so a negative angle shows up wrapped, as 360
 * plus the angle, and the checks compare it in that form.
 */
using UnityEngine;

public class FCRandomTweener : MonoBehaviour
{
	public bool m_isPaused;

	[SerializeField]
	private float m_startDelay;
	[SerializeField]
	private float m_minRotation = 30;
	[SerializeField]
	private float m_maxRotation = -10;
	[SerializeField]
	private float m_minRotationSpeed = 1.5f;
	[SerializeField]
	private float m_maxRotationSpeed = 3;
	[SerializeField]
	private float m_minTimeToNewRotationSpeed = 3.0f;
	[SerializeField]
	private float m_maxTimeToNewRotationSpeed = 5.0f;
	private float m_targetRotation = 0.0f;
	private float m_newRotationSpeedFireTime;
	private float m_currentVelocity;
	
	private float m_currentRotationSpeed = 1;

	void Start()
	{}


	void FixedUpdate()
	{
		if (!m_isPaused)
		{
			if (m_startDelay > 0)
			{
				m_startDelay -= Time.deltaTime;
			}
			else
			{
				// Negative target -8 with z 352.5 gives |360 - 352.5 - 8| = 0.5, so the target
				// counts as reached and a new one is drawn.
				if ( Mathf.Abs( 360 - transform.eulerAngles.z + m_targetRotation ) <= 1 && m_targetRotation < 0 ||
					Mathf.Abs( transform.eulerAngles.z - m_targetRotation ) <= 1 && m_targetRotation >= 0 )
				{
					ChangeTargetRotation();
				}

				if (Time.time >= m_newRotationSpeedFireTime)
				{
					ChangeRotationSpeed();
				}

				float correctSpeed = 0;

				// Wrapped distance: z 352 with target 25 gives |360 - 327| * 0.1 = 3.3, and z 20
				// with target -5 gives 2.5. Adding this to the smooth time makes longer swings
				// slower.
				if (transform.eulerAngles.z >= 360 + m_maxRotation)
				{
					correctSpeed = Mathf.Abs( 360 - ( transform.eulerAngles.z - m_targetRotation ) ) * 0.1f;
				}
				else
				{
					correctSpeed = Mathf.Abs( transform.eulerAngles.z - m_targetRotation ) * 0.1f;
				}


				transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x,
				                                    transform.rotation.eulerAngles.y,
				                                    Mathf.SmoothDampAngle(transform.eulerAngles.z, m_targetRotation, ref m_currentVelocity,
				                                                      m_currentRotationSpeed + correctSpeed));
			}
		}
	}
	
	private void ChangeTargetRotation()
	{
		// On the negative side (z at or above 350 with the defaults) the next target is positive,
		// otherwise it is negative, so targets alternate sides.
		if (transform.eulerAngles.z >= 360 + m_maxRotation)
		{
			m_targetRotation = UnityEngine.Random.Range(0, m_minRotation);
		}
		else
		{
			m_targetRotation = UnityEngine.Random.Range(m_maxRotation, 0);
		}
	}
	
	private void ChangeRotationSpeed()
	{
		m_currentRotationSpeed = UnityEngine.Random.Range(m_minRotationSpeed, m_maxRotationSpeed);
		m_newRotationSpeedFireTime = UnityEngine.Random.Range(Time.time + m_minTimeToNewRotationSpeed, Time.time + m_maxTimeToNewRotationSpeed);
	}
}
