// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera mapping world to screen points.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		// Half the height of the view in world units.
		public float orthographicSize = 1f;

		// The first active camera tagged "MainCamera" (or named "Main Camera"), else the first active camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera camera in (Camera[])Object.FindObjectsOfType(typeof(Camera)))
				{
					if (!camera.enabled)
					{
						continue;
					}
					if (camera.gameObject.tag == "MainCamera" || camera.name == "Main Camera")
					{
						return camera;
					}
					first = first ?? camera;
				}
				return first;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = position - this.transform.position;
			float halfWidth = this.orthographicSize * Screen.width / Screen.height;
			return new Vector3((p.x / halfWidth + 1f) * Screen.width / 2f, (p.y / this.orthographicSize + 1f) * Screen.height / 2f, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfWidth = this.orthographicSize * Screen.width / Screen.height;
			Vector3 p = new Vector3((position.x * 2f / Screen.width - 1f) * halfWidth, (position.y * 2f / Screen.height - 1f) * this.orthographicSize, position.z);
			return p + this.transform.position;
		}
	}
}
