/*
 * Loads the scene whose build index is passed to LoadLevel.
 */
using UnityEngine;

public class Menu_LoadLevel : MonoBehaviour {
	
	public void LoadLevel(int m_Level)
	{
		Application.LoadLevel(m_Level);
	}
	
}
