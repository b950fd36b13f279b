using UnityEngine;

/// <summary>
/// The campaign map of the world map scene: its layer, how level buttons and friend avatars sit on
/// it, and the drag area that covers its content. It registers itself while it exists.
/// </summary>
public class CampaignMapUnity : MonoBehaviour
{
	public enum MapVolume
	{
		BACK,
		MIDDLE
	}

	private static CampaignMapUnity instance;

	public MapVolume mapVolume = MapVolume.MIDDLE;

	public bool sortButtons = true;

	public float faceScale = 1f;

	public float faceOffset;

	public BoxCollider mapCollider;

	public static CampaignMapUnity GetInstance()
	{
		return CampaignMapUnity.instance;
	}

	private void Awake()
	{
		CampaignMapUnity.instance = this;
	}

	private void OnDestroy()
	{
		if (CampaignMapUnity.instance == this)
		{
			CampaignMapUnity.instance = null;
		}
	}

	/// <summary>
	/// Makes sure the map has its drag collider and that it is on.
	/// </summary>
	public void SetCollider()
	{
		if (this.mapCollider == null)
		{
			this.mapCollider = base.GetComponent<BoxCollider>();
		}
		if (this.mapCollider == null)
		{
			this.mapCollider = base.gameObject.AddComponent<BoxCollider>();
		}
		this.mapCollider.enabled = true;
	}

	/// <summary>
	/// Fits the drag collider around the active children, e.g. children at (-100, 0) and (300, 200)
	/// give size 400 x 200 centred on (100, 100).
	/// </summary>
	public void Resize()
	{
		if (this.mapCollider == null)
		{
			return;
		}
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		bool first = true;
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			Vector3 p = child.localPosition;
			min = first ? p : new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), 0f);
			max = first ? p : new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), 0f);
			first = false;
		}
		this.mapCollider.center = new Vector3((min.x + max.x) / 2f, (min.y + max.y) / 2f, 0f);
		this.mapCollider.size = new Vector3(max.x - min.x, max.y - min.y, 1f);
	}
}
