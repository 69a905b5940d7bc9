/*
 * Sprays snow particles while this collider touches objects on the "Snow" layer during a race.
 * Start leaves emission on at rate zero. OnCollisionEnter and OnCollisionStay set the rate and
 * particle size in proportion to the motor's current speed over its maximum. OnCollisionExit
 * switches emission off.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class SnowDisplacement: MonoBehaviour {
	
	public CharacterMotor m_Motor;
	public ParticleSystem m_SnowEffect;
	private Player m_Player;
	private float m_MaxSpeed;
	public float m_MinEmissionRate = 10f;
	public float m_MaxEmissionRate = 50f;
	public float m_MaxEmissionSize = 0.2f;
	
	void Start () {
		if(m_SnowEffect)
		{
			m_SnowEffect.gameObject.SetActive(true);
			m_SnowEffect.enableEmission = true;
			m_SnowEffect.emissionRate = 0.0f;
		}
		
		if(m_Motor)
		{
			m_Player = m_Motor.gameObject.GetComponent<Player> ();
			// Emission scales with speed relative to this maximum, in km/h as currentSpeed; a zero
			// maximum would divide by zero.
			m_MaxSpeed = m_Motor.movement.maxForwardSpeed * 3.6f;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Start leaves emission enabled, so this branch runs only after an exit has turned it off.
		if(m_SnowEffect && !m_SnowEffect.enableEmission)
		{
			if(m_SnowEffect && collision.gameObject.layer == LayerMask.NameToLayer("Snow") && m_Motor && m_Motor.movement.velocity.magnitude > 6f)
			{	
				if(m_Player && m_Player.IsRacing)
				{
					m_SnowEffect.enableEmission = true;
					// With maxForwardSpeed 10, m_MaxSpeed is 36, so a currentSpeed of 18 gives a
					// rate of 18 * 50 / 36 = 25 and a size of 0.1 at the default maxima.
					m_SnowEffect.emissionRate = m_Motor.currentSpeed * m_MaxEmissionRate / m_MaxSpeed;
					m_SnowEffect.startSize = m_Motor.currentSpeed * m_MaxEmissionSize / m_MaxSpeed;
				}
			}
		}
	}

	void OnCollisionStay(Collision collision) 
	{
		// Only snow sprays, as on enter and exit.
		if(m_SnowEffect && collision.gameObject.layer == LayerMask.NameToLayer("Snow") && m_Player && m_Player.IsRacing)
		{
			m_SnowEffect.emissionRate = m_Motor.currentSpeed * m_MaxEmissionRate / m_MaxSpeed;
			m_SnowEffect.startSize = m_Motor.currentSpeed * m_MaxEmissionSize / m_MaxSpeed;
		}
	}

	void OnCollisionExit(Collision collision)
	{
		if(m_SnowEffect && collision.gameObject.layer == LayerMask.NameToLayer("Snow"))
		{
			// Clearing the flag is what lets the next OnCollisionEnter start the spray again.
			m_SnowEffect.enableEmission = false;
			m_SnowEffect.emissionRate = 0.0f;
		}
	}
	
}
