// Stand-in for Vuforia's tracking API (an AR SDK that needs a device camera): the host reports an
// image target's status, and every handler registered on it hears the change.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }
		public string TrackableName;
		public Status m_Status;
		readonly List<ITrackableEventHandler> m_Handlers = new List<ITrackableEventHandler>();

		// A new handler hears the current status at once.
		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			m_Handlers.Add(handler);
			handler.OnTrackableStateChanged(m_Status, m_Status);
		}

		// The host's camera reports a new status.
		public void OnTrackerUpdate(Status newStatus)
		{
			Status previous = m_Status;
			m_Status = newStatus;
			m_Handlers.ForEach(h => h.OnTrackableStateChanged(previous, newStatus));
		}
	}
}
