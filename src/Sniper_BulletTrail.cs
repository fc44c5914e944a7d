/*
 * A short-lived line drawn between two points that thins out and then destroys itself. It can play
 * a sound at a random pitch when placed.
 */
using UnityEngine;
public class Sniper_BulletTrail : MonoBehaviour {

	public float m_Lifetime= 1.0f;
	private LineRenderer m_Line;
	public AudioSource m_Audio;
	public AudioClip m_PlayOnCreate;

	// Use this for initialization
	void Start () {
		m_Line = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		m_Lifetime -= Time.deltaTime;
		// The width follows the remaining lifetime. With 1.0 it goes from 0.1 down to 0 before the
		// object is destroyed.
		if (m_Line)m_Line.SetWidth(m_Lifetime*0.1f, m_Lifetime*0.1f);
		if (m_Lifetime < 0.0f)Destroy(gameObject);
	}
	
	/// <summary>
	/// Sniper_Player calls this right after Instantiate, before Start has run, so m_Line is still
	/// unset. That is why it fetches the LineRenderer directly.
	/// </summary>
	public void Initialize(Vector3 _Start, Vector3 _End)
	{
		if (m_Audio)
		{
			m_Audio.pitch = Random.Range(0.3f, 1.5f);
			m_Audio.PlayOneShot(m_PlayOnCreate);
		}
		
		LineRenderer _Line = GetComponent<LineRenderer>();
		if (_Line == null)
		{
			return;
		}
		
		_Line.SetPosition(0, _Start);
		_Line.SetPosition(1, _End);
	}
}
