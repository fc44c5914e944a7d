/*
 * A single zombie that picks a random look, speed and health. While the game is alive it walks or
 * crawls toward its target and, on touching it, damages the car every 5 seconds. When shot to zero
 * health it becomes a ragdoll and adds its reward to the score. Reward and damage scale with the
 * difficulty at spawn.
 */
using UnityEngine;

public class Zombies : MonoBehaviour {
	private Animator ZombieAnimator;
	public float m_PlaybackSpeed;
	private Vector3 m_Zombievector;
	public Vector2 m_ZombieSpeedRange = new Vector2(0.7f, 1.1f);
	private float m_ZombieSpeed;	
	public bool m_Crawling;
	public bool m_Walking;
	public float m_ZombieHealth;
	public Vector2 m_ZombieHealthRange = new Vector2(75.0f, 125.0f);
	public int basicScore = 10;
	private int reward;
	public GameObject m_Player;
	public PlayerScript m_PlayerScript;
	public GameObject m_Car;
	public CarScript m_CarScript;
	public float m_ZombieDamage = 10;
	private float nextActionTime = 0.0f;
	private float period = 5.0f;
	public GameObject m_Target;
	public GameObject m_ZombieRagdollPrefab;
	public SkinnedMeshRenderer m_ZombieMeshRenderer;
	public Material[] m_ZombieMaterials;
	private float m_AnimationSpeedOffset = 1.5f;
	// Use this for initialization
	void Start () 
	{	
		// A random material is picked only when more than one is set.
		if(m_ZombieMaterials.Length > 1)
		{
			m_ZombieMeshRenderer.material = m_ZombieMaterials[Random.Range(0, m_ZombieMaterials.Length)];
		}
		
		m_ZombieSpeed = Random.Range (m_ZombieSpeedRange.x, m_ZombieSpeedRange.y);
		m_ZombieHealth = Random.Range (m_ZombieHealthRange.x, m_ZombieHealthRange.y);
		ZombieAnimator = GetComponent<Animator>();
		
		// Walking and crawling give the same forward speed. The flags differ only in which
		// animator bool is set.
		if(m_Walking)
		{
			m_Zombievector = new Vector3(0, 0, m_ZombieSpeed) * m_PlaybackSpeed;
		}
		if(m_Crawling)
		{
			m_Zombievector = new Vector3(0, 0, m_ZombieSpeed) * m_PlaybackSpeed;
		}
		ZombieAnimator.speed = m_PlaybackSpeed * m_AnimationSpeedOffset;
		
		
		
		
		m_PlayerScript = FindObjectOfType<PlayerScript> ();
		m_CarScript = FindObjectOfType<CarScript> ();
		float difficultyscore = m_PlayerScript.m_Difficulty;
		// Difficulty is truncated to an integer. At 3.7, for example, the reward is 10 × 3 = 30
		// and a default hit does 30 damage.
		reward = basicScore * (int)difficultyscore;
		m_ZombieDamage *= (int)difficultyscore;
		
	}

	/// <summary>
	/// Reaching the target stops movement and starts attacking. After that the zombie only turns to
	/// face the target.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if( other.gameObject == m_Target)
		{
			m_Zombievector = new Vector3(0, 0,0);
			m_Crawling = false;
			m_Walking = false;
			ZombieAnimator.SetBool("Attack", true);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if (m_PlayerScript.GameAlive)
		{
			if(m_Target != null)
			{
				transform.LookAt(m_Target.transform);
				
				ZombieAnimator.SetBool("isWalking", m_Walking);
				ZombieAnimator.SetBool("isCrawling", m_Crawling);
				
				
				if(m_Walking || m_Crawling)transform.Translate(m_Zombievector* Time.deltaTime);
				
				// nextActionTime starts at 0, so the first hit lands at once and later ones every
				// 5 seconds.
				if(ZombieAnimator.GetBool("Attack") == true && Time.time>nextActionTime)
				{
					nextActionTime = Time.time + period;
					m_CarScript.CarDamage(m_ZombieDamage);
				}
			}	
			// Health only falls through PlayerScript.Shoot, and death is checked only while the
			// game is alive. The ragdoll gets the same material so it looks the same.
			if(m_ZombieHealth <= 0)
			{
				GameObject m_ZombieRagdoll = (GameObject)Instantiate(m_ZombieRagdollPrefab, transform.position, this.gameObject.transform.rotation);
				m_ZombieRagdoll.GetComponent<Zombie_Clearing>().m_ZombieMeshRenderer.material = m_ZombieMeshRenderer.material;
				m_PlayerScript.AddScore(reward);
				Destroy(gameObject);
			}
		}
		
		else
		{
			// While the game is not alive, the animator flags are cleared and nothing moves.
			ZombieAnimator.SetBool("Attack", false);
			ZombieAnimator.SetBool("isWalking", false);
		}
			
	}
}
