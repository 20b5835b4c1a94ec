// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityAction) and the UnityEngine.UI components the game uses.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray())
			{
				a();
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Selectable : MonoBehaviour
	{
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField]
		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
		}
	}

	public class Graphic : MonoBehaviour
	{
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class Text : MaskableGraphic
	{
		[SerializeField]
		private string m_Text = "";

		/// <summary>
		/// Null is stored as is here; Unity's Text stores it as an empty string and marks the
		/// graphic for redraw.
		/// </summary>
		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}
	}

	public class LayoutGroup : MonoBehaviour
	{
	}

	public class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public void SetLayoutVertical()
		{
		}
	}
}
