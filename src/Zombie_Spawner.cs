/*
 * Moves forward and drops zombies at random intervals while the game is alive. Each zombie is
 * parented to m_ZombieGroup and given m_Target. Higher difficulty makes the countdown run faster.
 */
using UnityEngine;

public class Zombie_Spawner : MonoBehaviour {
	
	private float m_ZombieSpawnTimer;
	public Vector2 m_ZombieSpawnInterval = new Vector2(8.0f,10.0f);
	public GameObject m_ZombiePrefab;
	private Vector3 m_StartPosition;
	public GameObject m_ZombieGroup;
	
	public GameObject m_Player;
	public PlayerScript m_PlayerScript;
	
	public GameObject m_Target;
	// Use this for initialization
	void Start () {
		m_StartPosition = transform.position;
		m_PlayerScript = FindObjectOfType<PlayerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		// This part runs every frame even while not alive. At difficulty 10 it takes 0.01 off per
		// frame, about 0.6 seconds of countdown per second at 60 fps.
		m_ZombieSpawnTimer -= 0.001f * m_PlayerScript.m_Difficulty;
		if (m_PlayerScript.GameAlive)
		{
			m_ZombieSpawnTimer -= Time.deltaTime;
			if (m_ZombieSpawnTimer <= 0)
			{	
				GameObject Zombie = (GameObject)Instantiate(m_ZombiePrefab, transform.position, Quaternion.identity);
				// Parenting under the group lets PlayerScript.Restart destroy all zombies at once.
				Zombie.transform.parent = m_ZombieGroup.transform;
				Zombie.GetComponent<Zombies> ().m_Target = m_Target;
				m_ZombieSpawnTimer = Random.Range(m_ZombieSpawnInterval.x, m_ZombieSpawnInterval.y);
			}
			// Moves 2 units per second along its local z axis and jumps back to its start position
			// once its world z reaches 20.
			transform.Translate(new Vector3( 0, 0 ,2) * Time.deltaTime);
			if(transform.position.z >= 20)
			{
				transform.position = m_StartPosition;
			}
		}
	}
}
