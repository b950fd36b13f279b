// Stand-in for UnityEngine.TextAsset (Unity engine): a resource file's bytes and its UTF-8 text.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }

		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(this.bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
	}
}
