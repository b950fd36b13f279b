// Stand-in for UnityEngine.Texture2D (Unity engine): a texture with a size, loadable from and encodable to PNG.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			return true;
		}

		// Takes the size of the PNG; false (and the texture unchanged) when the bytes are no PNG.
		public bool LoadImage(byte[] data)
		{
			int w;
			int h;
			if (!Png.ReadSize(data, out w, out h))
			{
				return false;
			}
			this.Resize(w, h);
			return true;
		}

		// The pixels are not kept: a blank PNG of the texture's size.
		public byte[] EncodeToPNG()
		{
			return Png.Blank(this.width, this.height);
		}
	}
}
