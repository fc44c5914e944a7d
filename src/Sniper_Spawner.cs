/*
 * Spawns enemies at points marked by its child transforms. Spawns speed up by a factor applied
 * every m_DecreaseTimerTime seconds and on each kill, down to a minimum interval. A point holds
 * one enemy at a time and is freed once that enemy is destroyed. Restart puts the timing back and
 * removes live enemies.
 */
using UnityEngine;

public class Sniper_Spawner : MonoBehaviour 
{
	private static Sniper_Spawner m_Instance;
	public static Sniper_Spawner Instance {get {return m_Instance;}set {m_Instance = value;}}
	
	public float m_RespawnTime = 5.0f;
	private float m_StartRespawnTime;
	
	public float m_TimeDecreaserPerSecond = 0.99f;
	public float m_TimeDecreaserPerKill = 0.99f;
	
	public float m_DecreaseTimerTime = 1.0f;
	private float m_DecreaseTimer;
	
	public float m_MinRespawnTime = 0.5f;
	
	public GameObject m_Enemy;
	
	/// <summary>
	/// Index 0 stays null, because GetComponentsInChildren returns the spawner's own transform
	/// first.
	/// </summary>
	private Point[] m_Points;
	private float m_RespawnTimer;
	private class Point
	{
		public Vector3 m_Position;
		public GameObject m_Unit;
		
		public Point(Vector3 t_Poz)
		{
			m_Position = t_Poz;
			m_Unit = null;
		}
	};
	
	
	// Use this for initialization
	void Start () 
	{
		m_Instance = this;
		m_StartRespawnTime = m_RespawnTime;
		m_DecreaseTimer = m_DecreaseTimerTime;
		
		Transform[] _Transforms = transform.GetComponentsInChildren<Transform>();
		m_Points = new Point[_Transforms.Length];
		// Starts at 1 to skip the spawner itself. Each marker child is hidden and only its
		// position kept.
		for (int i = 1; i < _Transforms.Length; ++i)
		{
			_Transforms[i].gameObject.SetActive(false);
			m_Points[i] = new Point(_Transforms[i].position);
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Sniper_GameManager.Instance.m_Paused == true) return;
		m_DecreaseTimer -= Time.deltaTime;
		// Each period multiplies the respawn time by m_TimeDecreaserPerSecond. For example, 5.0
		// becomes 4.95 after one second, and it never drops below m_MinRespawnTime.
		if (m_DecreaseTimer < 0.0f)
		{
			m_DecreaseTimer = m_DecreaseTimerTime;
			
			m_RespawnTime *= m_TimeDecreaserPerSecond;
			if (m_MinRespawnTime > m_RespawnTime)
			{
				m_RespawnTime = m_MinRespawnTime;
			}
		}
		
		m_RespawnTimer -= Time.deltaTime;
		int _Index = -1;
		// The clamp stops the timer drifting far negative while every point stays full.
		if (m_RespawnTimer < -100.0f){
			m_RespawnTimer = -100.0f;
		}
		if (m_RespawnTimer < 0.0f)
		{
			// Makes up to m_Points.Length random picks from 1 to Length - 1. If every pick hits an
			// occupied point, nothing spawns and the negative timer retries next frame.
			for (int i = 0; i < m_Points.Length; ++i)
			{
				_Index = Random.Range(1, m_Points.Length);
				// A destroyed enemy compares equal to null through Unity's overloaded ==, which
				// frees the point.
				if (m_Points[_Index].m_Unit == null)
				{
					
					m_RespawnTimer = m_RespawnTime;
					// Setting i ends the search after the first spawn.
					i = m_Points.Length;
					m_Points[_Index].m_Unit = (GameObject) Instantiate(m_Enemy, m_Points[_Index].m_Position, Quaternion.identity);
					m_Points[_Index].m_Unit.transform.parent = transform.parent;
				}
			}
		} 
	}
	
	
	public void Restart()
	{
		m_RespawnTime = m_StartRespawnTime;
		m_DecreaseTimer = m_DecreaseTimerTime;
		m_RespawnTimer = 0.0f;
		for (int i = 0; i < m_Points.Length; ++i)
		{
			// The null check skips the empty slot at index 0.
			if (m_Points[i] != null && m_Points[i].m_Unit != null)
			{
				Destroy(m_Points[i].m_Unit);
			}
		}
	}
	
	/// <summary>
	/// Shortens the interval per kill. The m_MinRespawnTime floor is only applied at Update's next
	/// decrease step.
	/// </summary>
	public void EnemyDied()
	{
		m_RespawnTime *= m_TimeDecreaserPerKill;
	}
}
