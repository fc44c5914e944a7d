/*
 * Rocks the object's local rotation on each axis with a sine wave set per axis by frequency and
 * range.
 */
using UnityEngine;

public class Motion_Sinus : MonoBehaviour 
{
	public Vector3 m_Frequency;
	public Vector3 m_Range;
	
	// Update is called once per frame
	void Update () {
		
		// The sine term is added to the current angles every frame, so the offsets build up over
		// time. The swing reverses as the sine changes sign, and its size depends on frame rate.
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + Mathf.Sin(m_Frequency.x*Time.time)*m_Range.x, transform.localEulerAngles.y + Mathf.Sin(m_Frequency.y*Time.time)*m_Range.y, transform.localEulerAngles.z + Mathf.Sin(m_Frequency.z*Time.time)*m_Range.z);
	}
}
