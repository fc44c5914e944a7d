/*
 * Turns this object to face a point that trails behind the main camera. Start creates a helper
 * GameObject at the camera position, and each Update pulls it toward the camera.
 */
using UnityEngine;

public class LookAtLerp : MonoBehaviour
{
    public GameObject m_SmoothTrans;
    public float m_Smooth = 0.5f;

    // Use this for initialization
    void Start()
    {
        m_SmoothTrans = new GameObject();
        m_SmoothTrans.transform.position = Camera.main.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // With m_Smooth 0.5 the helper closes half the remaining gap each frame, so how fast it
        // lags depends on frame rate.
        m_SmoothTrans.transform.position = Vector3.Lerp(m_SmoothTrans.transform.position, Camera.main.transform.position, m_Smooth);
        transform.LookAt(m_SmoothTrans.transform.position);
    }
}
