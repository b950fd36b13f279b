// Stand-in for UnityEngine.Transform (Unity engine): parent, children and local/world position, rotation, scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return this.parentTransform; }
			set { this.SetParent(value, true); }
		}

		public int childCount
		{
			get { return this.children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException here; Unity
			// throws a UnityException instead.
			return this.children[index];
		}

		public Vector3 position
		{
			get { return this.parentTransform == null ? this.localPosition : this.parentTransform.TransformPoint(this.localPosition); }
			set { this.localPosition = this.parentTransform == null ? value : this.parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation; }
			set { this.localRotation = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return this.parentTransform == null ? this.localScale : Vector3.Scale(this.parentTransform.lossyScale, this.localScale); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return this.position + this.rotation * Vector3.Scale(this.lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Transform.Divide(Quaternion.Inverse(this.rotation) * (point - this.position), this.lossyScale);
		}

		// Moves this object under the new parent, keeping its world placement when asked, and runs
		// OnEnable/OnDisable when that changes whether it is active in the hierarchy.
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (object.ReferenceEquals(newParent, this.parentTransform))
			{
				return;
			}
			Vector3 worldPosition = this.position;
			Quaternion worldRotation = this.rotation;
			Vector3 worldScale = this.lossyScale;
			bool was = this.gameObject.activeInHierarchy;
			this.Detach();
			this.parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				this.position = worldPosition;
				this.rotation = worldRotation;
				this.localScale = newParent == null ? worldScale : Transform.Divide(worldScale, newParent.lossyScale);
			}
			if (was != this.gameObject.activeInHierarchy)
			{
				this.gameObject.ActivationChanged(!was);
			}
		}

		internal void Detach()
		{
			if (this.parentTransform != null)
			{
				this.parentTransform.children.Remove(this);
				this.parentTransform = null;
			}
		}

		private static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
