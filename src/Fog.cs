using UnityEngine;

/// <summary>
/// Scrolls the main texture sideways over time.
/// </summary>
public class Fog : MonoBehaviour {

	public Renderer rend;
	public float m_FogSpeed = 0.01f;
	public float offset;

	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {

		// With 0.01 per second, the offset grows by 1, one full texture width, every 100 s.
		offset = Time.time * m_FogSpeed;
		rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}
