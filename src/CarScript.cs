/*
 * Tracks a car's health and shows damage effects as it drops. Start fills health and hides all
 * three effects, CarDamage subtracts hits, and Update switches effects on at fixed health
 * thresholds.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
	public float m_CarHealth;
	public float m_CarMaxHealth = 100;
	public Vector3 m_CarPosition;
	public GameObject m_Smoke;
	public GameObject m_SmokeHeavy;
	public GameObject m_Fire;

	// Use this for initialization
	void Start () {
		m_CarHealth = m_CarMaxHealth;
		m_CarPosition = transform.position;
		m_Smoke.SetActive (false);
		m_SmokeHeavy.SetActive (false);
		m_Fire.SetActive (false);
	}

	public void  CarDamage(float Damage)
	{
		m_CarHealth -= Damage;
	}

	// Update is called once per frame
	void Update () {
		// Each threshold only ever switches an effect on, so effects stay lit until
		// PlayerScript.Restart hides them. For example, at health 45 both smoke objects are active
		// and fire is not.
		if (m_CarHealth <= 80)
		{
			m_Smoke.SetActive(true);
		}
		if (m_CarHealth <= 50)
		{
			m_SmokeHeavy.SetActive(true);
		}
		if (m_CarHealth <= 10)
		{
			m_Fire.SetActive(true);
		}
	}
}
