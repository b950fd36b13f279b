// Stand-in for UnityEngine.Renderer (Unity engine): drawing order and material (nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool instanced;

		public int sortingOrder;
		public Material sharedMaterial;

		// The renderer's own copy of its material, made on first use, as Unity does.
		public Material material
		{
			get
			{
				if (!this.instanced)
				{
					this.sharedMaterial = this.sharedMaterial != null ? new Material(this.sharedMaterial) : new Material((Shader)null);
					this.instanced = true;
				}
				return this.sharedMaterial;
			}
			set
			{
				this.sharedMaterial = value;
				this.instanced = true;
			}
		}
	}
}
