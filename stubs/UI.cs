// Stand-in for Unity's UI module (UnityEngine.UI, UnityEngine.Events): a Text keeps what it shows,
// a Button calls its listeners when the host presses it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> m_Calls = new List<Action>();
		public void AddListener(Action call) => m_Calls.Add(call);
		public void Invoke() => m_Calls.ForEach(call => call());
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}

	public class Button : Behaviour
	{
		public readonly UnityEvent onClick = new UnityEvent();
	}
}
