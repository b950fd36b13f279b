using UnityEngine;

/// <summary>
/// Keeps the renderer on this object at sortingOrder, which the inspector cannot set on a mesh
/// renderer.
/// </summary>
public class RendererSortLayerScript : MonoBehaviour
{
	public int sortingOrder;

	private void Update()
	{
		Renderer renderer = base.GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.sortingOrder = this.sortingOrder;
		}
	}
}
