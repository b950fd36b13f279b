// Stand-in for UnityEngine.Object (Unity engine): name, Destroy, Instantiate, Find and the "destroyed is null" rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool dontDestroyOnLoad;
		private string objectName = "";

		public virtual string name
		{
			get { return this.objectName; }
			set { this.objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return object.ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public override bool Equals(object other)
		{
			return (other == null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Destruction takes effect at once, with OnDisable and OnDestroy sent during this call,
		/// whereas Unity delays it until after the current frame's Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			// A Transform passed here is silently ignored, whereas Unity logs an error instead of
			// destroying it.
			if (obj is GameObject)
			{
				((GameObject)obj).DestroyTree();
			}
			else if (obj is Component && !(obj is Transform))
			{
				((Component)obj).gameObject.RemoveComponent((Component)obj);
			}
			else if (!(obj is Transform))
			{
				obj.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component component = target as Component;
			GameObject go = component != null ? component.gameObject : target as GameObject;
			if (go != null)
			{
				// Any object is marked, whether child or root, whereas Unity honours this only for
				// root objects and warns otherwise.
				go.dontDestroyOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = (T[])Object.FindObjectsOfType(typeof(T));
			return found.Length > 0 ? found[0] : null;
		}

		// An array of exactly the asked type, so that callers may cast it with "as T[]".
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component component in go.components)
				{
					if (type.IsInstanceOfType(component))
					{
						found.Add(component);
					}
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Object.Instantiate((Object)original);
		}

		// Clones a GameObject (or a component's GameObject) with its children and components. Fields are
		// copied the way Unity's serializer copies them; references that point inside the cloned
		// hierarchy are remapped to the clones. Awake/OnEnable run on the clone when it is active.
		public static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : original as GameObject;
			if (source == null)
			{
				// This is a shallow copy: reference fields, such as a Material's vector table,
				// stay shared with the original and the name gains no "(Clone)", unlike Unity,
				// which makes an independent copy named with that suffix.
				return (Object)original.MemberwiseClone();
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject clone = Object.CloneTree(source, null, map, sources);
			foreach (Component from in sources)
			{
				Object.CopyFields(from, map[from], map, true);
			}
			clone.name = source.name + "(Clone)";
			if (clone.activeSelf)
			{
				clone.ActivationChanged(true);
			}
			return component != null ? (Object)map[component] : clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelf = source.activeSelf;
			go.layer = source.layer;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component from in source.components)
			{
				if (from is Transform)
				{
					continue;
				}
				Component to = (Component)Activator.CreateInstance(from.GetType(), true);
				to.gameObject = go;
				go.components.Add(to);
				map[from] = to;
				sources.Add(from);
			}
			foreach (Transform child in source.transform.children)
			{
				Object.CloneTree(child.gameObject, go.transform, map, sources);
			}
			return go;
		}

		private static void CopyFields(object from, object to, Dictionary<object, object> map, bool topLevel)
		{
			for (Type type = from.GetType(); type != null && type != typeof(object) && type != typeof(Object) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied as well as public ones, whereas Unity's
					// Instantiate copies only serialized fields (public, or marked
					// SerializeField).
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					object value = field.GetValue(from);
					// Like Unity's serializer, a component keeps its own dictionaries, Actions and such.
					if (!topLevel || value == null || !Object.IsSystemClass(value))
					{
						field.SetValue(to, Object.CopyValue(value, map));
					}
				}
			}
		}

		private static bool IsList(object value)
		{
			return value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>);
		}

		// A class of .NET itself other than string, arrays and List<T>: shared, not copied.
		private static bool IsSystemClass(object value)
		{
			Type type = value.GetType();
			return !type.IsValueType && !(value is string) && !(value is Array) && !Object.IsList(value) && type.Namespace != null && type.Namespace.StartsWith("System");
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (map.TryGetValue(value, out mapped))
			{
				return mapped;
			}
			if (value is Object)
			{
				return value;
			}
			Delegate callback = value as Delegate;
			if (callback != null)
			{
				if (callback.Target != null && callback.GetInvocationList().Length == 1 && map.TryGetValue(callback.Target, out mapped))
				{
					return Delegate.CreateDelegate(callback.GetType(), mapped, callback.Method);
				}
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Object.CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (Object.IsList(value))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(Object.CopyValue(item, map));
				}
				return list;
			}
			if (Object.IsSystemClass(value))
			{
				return value;
			}
			object instance = RuntimeHelpers.GetUninitializedObject(value.GetType());
			// Registering the copy makes later references to the same object share it, whereas
			// Unity's serializer gives each reference to a plain class its own copy.
			map[value] = instance;
			Object.CopyFields(value, instance, map, false);
			return instance;
		}
	}
}
