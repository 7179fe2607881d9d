// Stand-in for the Unity engine's objects (Object, GameObject, Component, MonoBehaviour, Transform)
// and for the player's frame loop. It is not Unity: it runs the game's scripts with Unity's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null and is false.
		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// This stub destroys only a GameObject, and does so at once; Unity's Destroy also handles
		/// components and assets, and waits until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go && !go.destroyed)
				go.Remove();
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Player.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Notify();
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public void SetActive(bool value)
		{
			active = value;
			NotifyTree();
		}

		/// <summary>
		/// A message that no component handles is ignored here, whereas Unity's SendMessage by
		/// default logs an error for it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				c.Send(methodName);
		}

		void NotifyTree()
		{
			Notify();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.NotifyTree();
		}

		// Awake once when first active in the hierarchy, OnEnable on becoming active, OnDisable on leaving it.
		void Notify()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				if (activeInHierarchy && !b.awake)
				{
					b.awake = true;
					b.Send("Awake");
				}
				if (activeInHierarchy && !b.on)
				{
					b.on = true;
					b.Send("OnEnable");
				}
				else if (!activeInHierarchy && b.on)
				{
					b.on = false;
					b.Send("OnDisable");
				}
			}
		}

		internal void Remove()
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Remove();
			destroyed = true;
			Notify();
			foreach (Component c in components)
				c.destroyed = true;
			transform.parent = null;
			Player.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		// Calls a message by name, private or public, as Unity does.
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, on, started;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
	}

	// The Unity player's loop, for the host: Start once before the first Update, then Update and LateUpdate.
	public static class Player
	{
		public static readonly List<GameObject> objects = new List<GameObject>();

		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds;
			Each(c =>
			{
				if (c is MonoBehaviour b && !b.started)
				{
					b.started = true;
					b.Send("Start");
				}
			});
			Each(c => c.Send("Update"));
			Each(c => c.Send("LateUpdate"));
		}

		static void Each(Action<Component> message)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (go.activeInHierarchy)
						message(c);
		}
	}
}
