/*
 * A dead zombie's ragdoll, pushed once in a random direction when it appears and destroyed after a
 * random 5 to 8 seconds.
 */
using UnityEngine;

public class Zombie_Clearing : MonoBehaviour {
	public Vector2 m_ZombieClearRange = new Vector2(5.0f, 8.0f);
	private float m_ZombieClearTime;
	public Vector2 m_ForceRange = new Vector2(1000.0f, 1500.0f);
	public Vector3 m_Force;
	public Rigidbody m_BackBone;
	public SkinnedMeshRenderer m_ZombieMeshRenderer;
	// Use this for initialization
	void Start () {
		m_ZombieClearTime = Random.Range(m_ZombieClearRange.x, m_ZombieClearRange.y);
		// A random unit direction is scaled by a random magnitude between 1000 and 1500 and
		// applied once as a force to the backbone.
		m_Force = Random.onUnitSphere*Random.Range(m_ForceRange.x, m_ForceRange.y);
		m_BackBone.AddForce(m_Force);
	}
	
	// Update is called once per frame
	void Update () {
		m_ZombieClearTime -= Time.deltaTime;
		if(m_ZombieClearTime <= 0)
		{
			Destroy(gameObject);
		}
	}
}
