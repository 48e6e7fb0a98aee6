// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, the parts of a GameObject
// and the scripts' base class with coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken, m_started, m_live;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		/// <summary>
		/// Any string is accepted in this stub, since it goes straight into the GameObject's plain
		/// tag field; Unity throws when the tag is not defined in the Tag Manager.
		/// </summary>
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return m_gameObject.GetComponentInChildren<T>(); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }

		public Renderer renderer { get { return m_gameObject.renderer; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Animation animation { get { return m_gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (value == m_enabled) return;
				m_enabled = value;
				PlayerLoop.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
	}
}
