/*
 * Holds the sniper game's shared state as a static instance. This covers pause, game over,
 * visibility and the stored high score. A mouse click lifts the pause, disabling the object hides
 * and pauses it, and OnRestart resets player and spawner.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sniper_GameManager : MonoBehaviour {
	/// <summary>
	/// Set in Start. Sniper_Player and Sniper_Spawner read it every frame, and only Sniper_Player
	/// checks it for null.
	/// </summary>
	private static Sniper_GameManager m_Instance;
	public static Sniper_GameManager Instance {get {return m_Instance;} set {m_Instance = value;}}
	public bool m_Paused = true;

	/// <summary>
	/// Replaced in Start by the saved value, which PlayerPrefs returns as 0 when no score is
	/// stored.
	/// </summary>
	public int m_PrevHighscore = -1;
	
	public bool m_GameVisible = true;
	public bool m_GameOver = false;
	public Text m_GameOverScore;
	public Button m_GameOverOpnieuw;
	public Vector3 m_PrevPoz = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
		m_Instance = this;
		m_PrevHighscore = PlayerPrefs.GetInt("SniperHighscore");
		m_GameOverScore.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) RequestUnpause();
	}
	
	private void OnEnable()
	{
		transform.localPosition = m_PrevPoz;
		m_GameVisible = true;
	}
	
	/// <summary>
	/// Remembers the position and moves the object 900 units down, and OnEnable puts it back.
	/// </summary>
	private void OnDisable()
	{
		m_PrevPoz = transform.localPosition;
		transform.localPosition = new Vector3(0, -900, 0);
		
		m_Paused = true;
		m_GameVisible = false;
	}
	
	public void OnRestart()
	{
		m_Paused = false;
		m_GameOver = false;
		m_GameOverScore.text = string.Empty;
		
		Sniper_Player.Instance.Restart();
		Sniper_Spawner.Instance.Restart();
	}
	
	/// <summary>
	/// Only clears the pause while the game is visible and not over. After game over only OnRestart
	/// unpauses.
	/// </summary>
	private void RequestUnpause()
	{
		if (m_GameOver == true || m_GameVisible == false)
		{
			return;
		}
		
		if (m_Paused)
		{
			m_Paused = false;
		}
	}
}
