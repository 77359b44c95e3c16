// Stand-in for Unity's textures and sprites: pixels kept in memory with (0,0) the bottom-left one,
// PNG and JPG decoded with StbImageSharp and encoded with StbImageWriteSharp. The stand-in renderer
// draws nothing, so the screen that ReadPixels reads is black.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24,
		RGBA32
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public TextureFormat format { get; private set; }
		private Color[] pixels;

		public Texture2D (int width, int height) : this (width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Coordinates outside the texture throw or land in another row here, where Unity clamps or
		/// repeats them by the wrap mode.
		/// </summary>
		public Color GetPixel (int x, int y)
		{
			return pixels[y * width + x];
		}

		public void SetPixel (int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}

		/// <summary>
		/// Empty here; in Unity it uploads the set pixels to the graphics card.
		/// </summary>
		public void Apply ()
		{
		}

		public void ReadPixels (Rect source, int destX, int destY)
		{
			for (int y = 0; y < source.height; y++) {
				for (int x = 0; x < source.width; x++) {
					SetPixel (destX + x, destY + y, new Color (0, 0, 0, 1));
				}
			}
		}

		public bool LoadImage (byte[] data)
		{
			ImageResult image;
			try {
				image = ImageResult.FromMemory (data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			width = image.Width;
			height = image.Height;
			format = TextureFormat.RGBA32;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) {
				// The image's rows run from the top; the texture's from the bottom.
				int row = height - 1 - i / width, at = 4 * (row * width + i % width);
				pixels[i] = new Color (image.Data[at] / 255f, image.Data[at + 1] / 255f, image.Data[at + 2] / 255f, image.Data[at + 3] / 255f);
			}
			return true;
		}

		public byte[] EncodeToPNG ()
		{
			MemoryStream stream = new MemoryStream ();
			new ImageWriter ().WritePng (topDownBytes (), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray ();
		}

		public byte[] EncodeToJPG ()
		{
			MemoryStream stream = new MemoryStream ();
			new ImageWriter ().WriteJpg (topDownBytes (), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
			return stream.ToArray ();
		}

		private byte[] topDownBytes ()
		{
			byte[] data = new byte[4 * pixels.Length];
			for (int i = 0; i < pixels.Length; i++) {
				Color c = GetPixel (i % width, height - 1 - i / width);
				data[4 * i] = (byte)Math.Round (c.r * 255);
				data[4 * i + 1] = (byte)Math.Round (c.g * 255);
				data[4 * i + 2] = (byte)Math.Round (c.b * 255);
				data[4 * i + 3] = (byte)Math.Round (c.a * 255);
			}
			return data;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		/// <summary>
		/// The rect, pivot and pixels per unit are ignored here, unlike Unity.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture };
		}
	}
}
