// Stand-in for Unity's UI (Text, Image, Button) and UnityEvent: components that keep what the
// scripts set, and a button whose onClick calls its listeners. The host clicks buttons by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> m_listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void RemoveListener(UnityAction call) { m_listeners.Remove(call); }
		public void Invoke() { foreach (var l in m_listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.UI
{
	public sealed class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public sealed class Image : Behaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public sealed class Button : Behaviour
	{
		[Serializable]
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
