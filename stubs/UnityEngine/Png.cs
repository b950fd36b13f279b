// Stand-in helper for Unity's image encoding (Unity engine): writes a blank PNG, reads a PNG's size.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	internal static class Png
	{
		// A valid PNG, width x height, every pixel transparent black (RGBA, 8 bits).
		internal static byte[] Blank(int width, int height)
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++)
				{
					z.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			Png.PutInt(header, 0, width);
			Png.PutInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Png.Chunk(png, "IHDR", header);
			Png.Chunk(png, "IDAT", raw.ToArray());
			Png.Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Width and height from the IHDR chunk; false when the bytes are no PNG.
		internal static bool ReadSize(byte[] data, out int width, out int height)
		{
			width = 0;
			height = 0;
			if (data == null || data.Length < 24 || data[0] != 137 || Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
			{
				return false;
			}
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] block = new byte[8 + data.Length + 4];
			Png.PutInt(block, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, block, 4);
			Array.Copy(data, 0, block, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= block[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			Png.PutInt(block, 8 + data.Length, (int)~crc);
			s.Write(block, 0, block.Length);
		}

		private static void PutInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}
	}
}
