/*
 * Ties the zombie game to an image target. While the target is detected or tracked, the children's
 * renderers, colliders, lights and audio are on, the game canvas is shown and
 * PlayerScript.GameAlive is true. When it is lost, all of these are switched off and GameAlive is
 * set false. Setting GameAlive false freezes zombies and the spawner without resetting them.
 */
using UnityEngine;

namespace Vuforia
{
    public class Game1TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES
        /// <summary>
        /// Found in Start on this object. Without it the handler is never registered and no
        /// tracking callbacks arrive.
        /// </summary>
        private TrackableBehaviour mTrackableBehaviour;
        #endregion // PRIVATE_MEMBER_VARIABLES
		public GameObject m_GameCanvas;

        #region UNTIY_MONOBEHAVIOUR_METHODS
        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }
        #endregion // UNTIY_MONOBEHAVIOUR_METHODS

        #region PUBLIC_METHODS
        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status counts as
            // lost.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }
        #endregion // PUBLIC_METHODS



        #region PRIVATE_METHODS

        private void OnTrackingFound()
        {
            // Passing true also collects components on inactive children.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            Light[] lightComponents = GetComponentsInChildren<Light>(true);

            // Play audio when target is found
            if (GetComponentInChildren<AudioSource>())
            {
                GetComponentInChildren<AudioSource>().Play();
            }
            
            // Enable lights:
            foreach(Light l in lightComponents)
            {
                l.enabled = true;
            }
			
			// If the car's health is already zero or below, PlayerScript's next Update sets
			// GameAlive back to false and shows the game-over UI again.
			FindObjectOfType<PlayerScript>().GameAlive = true;
			m_GameCanvas.SetActive(true);
            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
				
            }

            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }


        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            Light[] lightComponents = GetComponentsInChildren<Light>(true);
            
            foreach(Light l in lightComponents)
            {
                l.enabled = false;
            }
            
            // Stop audio when target is lost
            if (GetComponentInChildren<AudioSource>())
            {
                GetComponentInChildren<AudioSource>().Stop();
            }
			// Hiding the canvas and clearing GameAlive stops the HUD updates, zombie movement,
			// attacks and spawning. Zombies also drop their Attack and isWalking animator flags.
			m_GameCanvas.SetActive(false);
			FindObjectOfType<PlayerScript>().GameAlive = false;
            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
        #endregion // PRIVATE_METHODS
    }
}
