/*
 * Runs the zombie game's player side: score, shooting, difficulty growth, the health and score
 * text, game-over detection and restart. Zombie_Spawner and Zombies read GameAlive and
 * m_Difficulty from this object. Game1TrackableEventHandler also sets GameAlive from the tracking
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {
	public int m_playerScore;
	public int reward;
	public GameObject scoretextgameobject;
	public GameObject m_Crosshair;
	public GameObject m_endScoreText;
    private GameObject m_Car;
	public CarScript m_CarScript;
	public GameObject healthtextgameobject;
	public GameObject GameAliveUI;
	public GameObject GameOverUI;
	public GameObject m_ZombieGroup;
	public bool GameAlive = true;
	public float m_Difficulty = 1;
	public float m_Damage = 200.0f;
	public float m_ShootDelay = 0.6F;
	private float m_ShootTimer;

	// Use this for initialization
	
	void Start ()
	{
		m_playerScore = 0;
	
	}
	public void ToMainMenu()
	{
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Fires only when the cooldown has run out. It casts a ray from the centre of the main
	/// camera's view and subtracts m_Damage from a hit Zombies component. The zombie checks its own
	/// health and dies in its own Update.
	/// </summary>
	public void Shoot()
	{
		if(m_ShootTimer <= 0)
		{
			GetComponent<AudioSource> ().Play();
			RaycastHit HitInfo;
			Ray ShootRay;
			ShootRay = Camera.main.ScreenPointToRay(new Vector3(Camera.main.pixelWidth/2, Camera.main.pixelHeight/2, 0.0f));
			if (Physics.Raycast(ShootRay, out HitInfo, 99999.9f))
			{
				Zombies	Zombie =  HitInfo.collider.gameObject.GetComponent<Zombies>();
				if(Zombie)
				{
					Zombie.m_ZombieHealth = Zombie.m_ZombieHealth - m_Damage;
				}
			}
			// The cooldown restarts on a miss too, so with 0.6 the player can fire at most once
			// every 0.6 seconds.
			m_ShootTimer = m_ShootDelay;
		}
	}

	public void AddScore(int reward)
	{
		m_playerScore +=reward;
	}

	/// <summary>
	/// Puts the car back to full health with effects hidden. It destroys every spawned zombie under
	/// m_ZombieGroup, where Zombie_Spawner parents them, and restores the alive UI, score and
	/// difficulty.
	/// </summary>
	public void Restart()
	{
		m_CarScript.m_CarHealth = m_CarScript.m_CarMaxHealth;
		m_CarScript.m_Smoke.SetActive (false);
		m_CarScript.m_SmokeHeavy.SetActive (false);
		m_CarScript.m_Fire.SetActive (false);
		
		for (int i = m_ZombieGroup.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(m_ZombieGroup.transform.GetChild(i).gameObject);
		}
		GameAliveUI.SetActive(true);
		GameOverUI.SetActive(false);
		m_playerScore = 0;
		m_Difficulty = 1;
		GameAlive = true;
		
	}

	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		// Difficulty grows 0.1 per second until it passes 25, so going from 1 to 25 takes about
		// 240 seconds. Zombies truncate it to an integer for reward and damage.
		if (m_Difficulty < 25)
		{
			m_Difficulty += (0.1f * Time.deltaTime);
		}
		
	}

	void Update()
	{
		// The cooldown runs down every frame, even while the game is not alive.
		if(m_ShootTimer > 0)
			m_ShootTimer -= Time.deltaTime;
		
		if (GameAlive)
		{
		
			float CarHealth = m_CarScript.m_CarHealth;
		
			Text  _Text = healthtextgameobject.GetComponent<Text>();
			_Text.text = "Health: " + CarHealth.ToString();
			
			Text  _ScoreText = scoretextgameobject.GetComponent<Text>();
			_ScoreText.text = "Score: " + m_playerScore.ToString();
			
			
			
			// Setting GameAlive to false makes this block run once. It also freezes zombies and
			// the spawner until Restart or tracking sets GameAlive again.
			if (CarHealth <= 0) 
			{
				GameAliveUI.SetActive(false);
				GameOverUI.SetActive(true);
				GameAlive = false;
				Text _EndScoreText = m_endScoreText.GetComponent<Text>();
				_EndScoreText.text = "End score: " + m_playerScore.ToString();
			}
		}
	}
}
