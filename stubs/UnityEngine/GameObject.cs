// Stand-in for UnityEngine.GameObject (Unity engine): components, activity with OnEnable/OnDisable, SendMessage, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live GameObject, in creation order: the frame loop and the Find calls walk it.
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		private readonly Transform transformComponent;

		/// <summary>
		/// This is a plain field that takes any int, whereas Unity's layer setter rejects values
		/// outside 0 to 31 with an error.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is accepted here, whereas Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			this.transformComponent = new Transform();
			this.transformComponent.gameObject = this;
			this.components.Add(this.transformComponent);
			GameObject.all.Add(this);
		}

		public Transform transform
		{
			get { return this.transformComponent; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = this.transformComponent.parentTransform;
				return this.activeSelf && !this.destroyed && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (this.activeSelf == value)
			{
				return;
			}
			bool was = this.activeInHierarchy;
			this.activeSelf = value;
			if (was != this.activeInHierarchy)
			{
				this.ActivationChanged(!was);
			}
		}

		// Runs Awake/OnEnable (or OnDisable) on this object and on the children that follow its change.
		internal void ActivationChanged(bool active)
		{
			foreach (Component component in this.components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour == null || behaviour.destroyed)
				{
					continue;
				}
				if (active)
				{
					behaviour.Wake();
				}
				else
				{
					behaviour.Sleep(true);
				}
			}
			foreach (Transform child in this.transformComponent.children.ToArray())
			{
				if (child.gameObject.activeSelf && !child.destroyed)
				{
					child.gameObject.ActivationChanged(active);
				}
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			this.components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && this.activeInHierarchy)
			{
				behaviour.Wake();
			}
			return component;
		}

		internal void RemoveComponent(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.Sleep(true);
				behaviour.Dispose();
			}
			component.destroyed = true;
			this.components.Remove(component);
		}

		internal void DestroyTree()
		{
			this.transformComponent.Detach();
			this.TearDown();
		}

		private void TearDown()
		{
			bool active = this.activeInHierarchy;
			foreach (Component component in this.components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
				{
					if (active)
					{
						behaviour.Sleep(true);
					}
					behaviour.Dispose();
				}
			}
			foreach (Transform child in this.transformComponent.children.ToArray())
			{
				child.gameObject.TearDown();
			}
			foreach (Component component in this.components)
			{
				component.destroyed = true;
			}
			this.destroyed = true;
			GameObject.all.Remove(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in this.components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = this.GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			this.Collect<T>(found, includeInactive);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !this.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in this.components)
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			foreach (Transform child in this.transformComponent.children)
			{
				child.gameObject.Collect<T>(found, includeInactive);
			}
		}

		public void SendMessage(string methodName)
		{
			this.Deliver(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			this.Deliver(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			this.Deliver(methodName, value, true, options);
		}

		// Calls the named method, whatever its access, on every script of this object (none when inactive).
		private void Deliver(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in this.components.ToArray())
			{
				if (component is MonoBehaviour && this.activeInHierarchy)
				{
					received |= Messages.Send((MonoBehaviour)component, methodName, value, hasValue);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in GameObject.all)
			{
				// Only the object's own name is compared, so a path such as "Parent/Child", which
				// Unity resolves through the hierarchy, finds nothing here.
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}
}
