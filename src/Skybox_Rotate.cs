/*
 * Spins the skybox by adding m_Speed to its _Rotation angle on every physics step, starting from
 * m_StartAngle.
 */
using UnityEngine;

public class Skybox_Rotate : MonoBehaviour {
	public float m_StartAngle = 85;
	float m_CurrentAngle;
	public float m_Speed = 1;
	
	void Start()
	{
		m_CurrentAngle = m_StartAngle;
	}
	
	void FixedUpdate () {
		// The speed is per fixed step, not per second.
		m_CurrentAngle += m_Speed;
		RenderSettings.skybox.SetFloat("_Rotation", m_CurrentAngle);
	}
}
