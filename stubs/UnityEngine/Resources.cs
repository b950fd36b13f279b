// Stand-in for UnityEngine.Resources (Unity engine): loads Resources/<path>.<any extension> from the folder of
// the running program as a TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(full);
			if (!Directory.Exists(folder))
			{
				return null;
			}
			string[] files = Directory.GetFiles(folder, Path.GetFileName(full) + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			if (files.Length == 0)
			{
				return null;
			}
			TextAsset asset = new TextAsset(File.ReadAllBytes(files[0]));
			asset.name = Path.GetFileName(full);
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Resources.Load(path) as T;
		}
	}
}
