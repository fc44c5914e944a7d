/*
 * Runs the sniper player each unpaused frame. It regenerates health, updates the HUD, flashes a
 * hit overlay on damage, fires on click after reloading and ends the game at zero health. Hits on
 * objects tagged Enemy leave a Deadguy, add score and tell Sniper_Spawner to speed up.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sniper_Player : MonoBehaviour 
{
	private static Sniper_Player m_Instance;
	public static Sniper_Player Instance {get {return m_Instance;} set {m_Instance = value;}}
	public Text m_PlayerHealth;
	public Text m_PlayerScore;
	public Text m_PlayerHighScore;
	public GUITexture m_PlayerHit;
	
	public float m_Health = 100;
	public float m_HealthMax = 100;
	public float m_HealthRegen = 1;
	
	/// <summary>
	/// Counts down from m_DamageHitTime after damage and drives the overlay fade.
	/// </summary>
	private float m_DHTimer;
	public float m_DamageHitTime = 1.0f;
	
	private float m_BloodAlpha;
	private Color m_HitColor;
	/// <summary>
	/// Health from the previous frame; a drop against it marks a hit.
	/// </summary>
	private float m_PHealth;
	
	public int m_Score;
	
	public AudioSource m_SoundEmitter;
	public AudioClip m_ShootSound;
	public float m_ReloadTime = 1.0f;
	private float m_ReloadTimer;
	
	public GameObject m_BulletTrail;
	public GameObject m_Deadguy;
	public AudioSource m_HelicopterSound;
	public AudioSource music;
	// Use this for initialization
	void Start () 
	{
		m_Instance = this;
		m_Health = m_HealthMax;
		m_PHealth = m_Health;
		m_HitColor = m_PlayerHit.color;
	}
	
	// Update is called once per frame
	void Update () {
		// Comparing a Unity object with false acts as a null check, so nothing runs before the
		// manager's Start has set the instance.
		if (Sniper_GameManager.Instance == false) return;
		if (Sniper_GameManager.Instance.m_Paused == true) return;
		m_HelicopterSound.volume = 0.5f;
		// With regen 1, health rises by one point per second, capped at m_HealthMax.
		m_Health += m_HealthRegen*Time.deltaTime;
		
		
		if (m_Health > m_HealthMax)
		{
			m_Health = m_HealthMax;
		}
		
		m_PlayerHealth.text = "+" + m_Health.ToString();
		// Green and blue follow health/100, so 100 shows white, 50 shows (1, 0.5, 0.5) and 0 shows
		// pure red.
		m_PlayerHealth.color = new Color(1, m_Health/100, m_Health/100);
		
		m_PlayerScore.text = m_Score.ToString();
		m_PlayerHighScore.text = Sniper_GameManager.Instance.m_PrevHighscore.ToString();
		
		// Stretches the overlay over the whole screen, centred, every frame.
		m_PlayerHit.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		if (m_DHTimer > 0.0f)
		{
			
			m_DHTimer -= Time.deltaTime;
			// Alpha falls from 1 to 0 over m_DamageHitTime seconds.
			m_BloodAlpha = m_DHTimer/m_DamageHitTime;
			Color _Color = m_PlayerHit.color;
			_Color.a = m_BloodAlpha;
			m_PlayerHit.color = _Color;
		}
		// Any drop in m_Health since last frame restarts the flash at full strength.
		if (m_Health < m_PHealth)
		{
			m_DHTimer = m_DamageHitTime;
		}
		m_PHealth = m_Health;
		
		m_ReloadTimer -= Time.deltaTime;
		// Once reloaded, the timer is held at -0.1 so it stays ready until a click.
		if (m_ReloadTimer < 0.0f)
		{
			m_ReloadTimer = -0.1f;
			if (Input.GetMouseButtonDown(0))
			{
				m_SoundEmitter.PlayOneShot(m_ShootSound);
				m_ReloadTimer = m_ReloadTime;
				RaycastHit HitInfo;
				Ray ShootRay;
				ShootRay = Camera.main.ScreenPointToRay(new Vector3(Camera.main.pixelWidth/2, Camera.main.pixelHeight/2, 0.0f));
				if (Physics.Raycast(ShootRay, out HitInfo, 99999.9f))
				{
					// The trail runs from the player to the hit point, even when nothing tagged
					// Enemy was hit.
					GameObject _BulletTrail = (GameObject)Instantiate(m_BulletTrail);
					Sniper_BulletTrail _Trail = _BulletTrail.GetComponent<Sniper_BulletTrail>();
					if (_Trail)
					{
						_Trail.Initialize(transform.position, HitInfo.point);
					}
					// Enemies are destroyed outright, replaced by a Deadguy under the manager,
					// worth 10 points, and shorten the spawner's respawn time.
					if (HitInfo.collider.gameObject.CompareTag("Enemy") == true){
						Destroy(HitInfo.collider.gameObject);
						GameObject	Deadguy = (GameObject) Instantiate(m_Deadguy, HitInfo.point, Quaternion.identity);
                        Deadguy.transform.parent = Sniper_GameManager.Instance.transform;
						m_Score += 10;
						Sniper_Spawner.Instance.EnemyDied();
					}
				}
			}
		}
		// This block sets m_Paused, and the early return then skips later frames, so it runs once
		// per death.
		if (m_Health <= 0)
		{
			m_PlayerHit.color = new Color(0.5f, 0.5f, 0.5f, 1);
			Sniper_GameManager.Instance.m_Paused = true;
			Sniper_GameManager.Instance.m_GameOver = true;
			Sniper_GameManager.Instance.m_GameOverScore.text = m_Score.ToString();
			// A new best score is stored both in the manager and in PlayerPrefs.
			if (m_Score > Sniper_GameManager.Instance.m_PrevHighscore)
			{
				Sniper_GameManager.Instance.m_PrevHighscore = m_Score;
				PlayerPrefs.SetInt("SniperHighscore", m_Score);
				m_PlayerHighScore.text = m_Score.ToString();
			}
		}
	}

	
	/// <summary>
	/// Called from Sniper_GameManager.OnRestart. It refills health and clears score and reload. It
	/// also restores the overlay colour captured in Start, undoing the grey set on death.
	/// </summary>
	public void Restart()
	{
		m_Health = m_HealthMax;
		m_PHealth = m_Health;
		m_Score = 0;
		m_ReloadTimer = 0.0f;
		m_BloodAlpha= 0.0f;
		m_PlayerHit.color = m_HitColor;
	}
}
