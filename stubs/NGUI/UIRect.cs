// Stand-in for NGUI's UIRect: the base of widgets and panels; keeps its alpha and its four anchors and draws nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public enum AnchorUpdate
	{
		OnEnable,
		OnUpdate
	}

	// One side's anchor: the target it follows, a relative point on the target (0..1) and a pixel offset.
	public class AnchorPoint
	{
		public Transform target;

		public float relative;

		public float absolute;

		public AnchorPoint(float relative)
		{
			this.relative = relative;
		}

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = absolute;
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);

	public AnchorPoint rightAnchor = new AnchorPoint(1f);

	public AnchorPoint bottomAnchor = new AnchorPoint(0f);

	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public abstract float alpha { get; set; }

	// Anchors all four sides to the object's edges with no offset.
	public void SetAnchor(GameObject go)
	{
		Transform t = (go != null) ? go.transform : null;
		this.leftAnchor.target = t;
		this.rightAnchor.target = t;
		this.bottomAnchor.target = t;
		this.topAnchor.target = t;
		this.leftAnchor.Set(0f, 0f);
		this.rightAnchor.Set(1f, 0f);
		this.bottomAnchor.Set(0f, 0f);
		this.topAnchor.Set(1f, 0f);
	}
}
