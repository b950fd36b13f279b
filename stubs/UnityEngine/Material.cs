// Stand-in for UnityEngine.Material (Unity engine): a shader with its texture and named vector values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader)
		{
			this.shader = shader;
			this.name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			this.shader = source.shader;
			this.mainTexture = source.mainTexture;
			this.name = source.name;
			this.vectors = new Dictionary<string, Vector4>(source.vectors);
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 value;
			return this.vectors.TryGetValue(propertyName, out value) ? value : Vector4.zero;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			this.vectors[propertyName] = vector;
		}
	}
}
