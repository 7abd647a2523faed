// Stand-in for Unity's Texture, Texture2D, TextureFormat and RenderTexture: sizes and pixels; PNG encoding is real.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3,
		RGBA32 = 4
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture {
		readonly TextureFormat format;
		// Row by row from the bottom, like Unity.
		readonly Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = true) {
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
			Clear(0, 0, width, height);
		}

		// Blank is black, opaque without an alpha channel.
		void Clear(int x0, int y0, int w, int h) {
			Color blank = new Color(0f, 0f, 0f, format == TextureFormat.RGB24 ? 1f : 0f);
			for (int y = Math.Max(y0, 0); y < Math.Min(y0 + h, height); y++) {
				for (int x = Math.Max(x0, 0); x < Math.Min(x0 + w, width); x++) {
					pixels[y * width + x] = blank;
				}
			}
		}

		/// <summary>
		/// Coordinates are used as a raw index: an x past the width lands in the next row and
		/// anything outside the array throws, whereas Unity clamps or repeats out-of-range
		/// coordinates by the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) {
			return pixels[y * width + x];
		}

		/// <summary>
		/// Same raw indexing as GetPixel, where Unity clamps or repeats by wrap mode.
		/// </summary>
		public void SetPixel(int x, int y, Color color) {
			pixels[y * width + x] = color;
		}

		// Nothing is rendered, so the screen read is blank.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
			Clear(destX, destY, (int)source.width, (int)source.height);
		}

		public void Apply(bool updateMipmaps = true) {
		}

		public byte[] EncodeToPNG() {
			bool alpha = format != TextureFormat.RGB24;
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) {
					Color c = GetPixel(x, y);
					raw.WriteByte(ToByte(c.r));
					raw.WriteByte(ToByte(c.g));
					raw.WriteByte(ToByte(c.b));
					if (alpha) {
						raw.WriteByte(ToByte(c.a));
					}
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal)) {
				raw.WriteTo(z);
			}
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float f) {
			return (byte)(Math.Clamp(f, 0f, 1f) * 255f);
		}

		static void WriteInt(byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data) {
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] n = new byte[8];
			WriteInt(n, 0, data.Length);
			WriteInt(n, 4, (int)~crc);
			s.Write(n, 0, 4);
			s.Write(body);
			s.Write(n, 4, 4);
		}
	}

	public sealed class RenderTexture : Texture {
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
	}
}
