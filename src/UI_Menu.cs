/*
 * Menu button handlers. Each plays this object's AudioSource at a random pitch between 0.5 and
 * 1.5. HowTo, WhoAreWe and BackToMainMenu use iTween to turn the main camera to an x angle of -65,
 * 90 or 0 over one second. StartApp plays the animation on m_Outro.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour 
{
	
	public GameObject m_Outro;
	
	public void StartApp()
	{
		print("Start");
		GetComponent<AudioSource>().pitch = (Random.Range(0.5f, 1.5f));
		GetComponent<AudioSource>().Play();
		m_Outro.GetComponent<Animation>().Play();
	}

	public void HowTo()
	{
		print("Hoe");
		GetComponent<AudioSource>().pitch = (Random.Range(0.5f, 1.5f));
		GetComponent<AudioSource>().Play();
		
		// RotateTo eases toward an absolute angle, so repeated presses keep the same target.
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", -65, "time", 1f, "easetype", iTween.EaseType.easeInOutCubic));
	}
	public void WhoAreWe()
	{
		print("Wie");
		GetComponent<AudioSource>().pitch = (Random.Range(0.5f, 1.5f));
		GetComponent<AudioSource>().Play();
		
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", 90, "time", 1f, "easetype", iTween.EaseType.easeInOutCubic));
	}

	public void BackToMainMenu()
	{
		GetComponent<AudioSource>().pitch = (Random.Range(0.5f, 1.5f));
		GetComponent<AudioSource>().Play();
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", 0, "time", 1f, "easetype", iTween.EaseType.easeInOutCubic));
	}
	
}
