// Stand-in for UnityEngine.Shader (Unity engine): a named shader; shaders are not rebuilt, so any name is found.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		private Shader()
		{
		}

		public static Shader Find(string name)
		{
			Shader shader;
			if (!Shader.shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				Shader.shaders[name] = shader;
			}
			return shader;
		}
	}
}
