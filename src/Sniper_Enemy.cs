using UnityEngine;

/// <summary>
/// While it lives and the game is not paused, an enemy hurts the player at once and then every
/// m_Period seconds.
/// </summary>
public class Sniper_Enemy : MonoBehaviour {
	public float m_Damage = 5;
	public float m_Period = 2.0f;
	private float m_NextAttackTime = 0.0f;

	// Update is called once per frame
	void Update () {
		if (Sniper_GameManager.Instance.m_Paused == true) return;
		if (Time.time > m_NextAttackTime)
		{
			m_NextAttackTime = Time.time + m_Period;
			Sniper_Player.Instance.m_Health -= m_Damage;
		}
	}
}
