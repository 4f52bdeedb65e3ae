// Stand-in for Unity's renderer: a Camera draws no scene, it only clears its viewport to its
// backgroundColor; textures hold real pixels, bottom row first as in Unity. Also Unity's WWWForm.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture : Object
	{
		public int width, height;
		internal Color[] pixels;

		internal Texture (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height, TextureFormat format, bool mipChain) : base (width, height)
		{
		}

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight)
		{
			return Enumerable.Range (y, blockHeight).SelectMany (row => pixels.Skip (row * width + x).Take (blockWidth)).ToArray ();
		}

		public void SetPixels (Color[] colors)
		{
			colors.CopyTo (pixels, 0);
		}

		public void ReadPixels (Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			var from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					pixels [(destY + y) * width + destX + x] = from.pixels [((int)source.y + y) * from.width + (int)source.x + x];
		}

		/// <summary>
		/// Empty here, because SetPixels and ReadPixels already change what GetPixels and the
		/// encoders read, while Unity needs Apply to upload them to the GPU.
		/// </summary>
		public void Apply (bool updateMipmaps)
		{
		}

		public byte[] EncodeToJPG (int quality = 75)
		{
			var stream = new MemoryStream ();
			new ImageWriter ().WriteJpg (Bytes (), width, height, ColorComponents.RedGreenBlueAlpha, stream, quality);
			return stream.ToArray ();
		}

		public byte[] EncodeToPNG ()
		{
			var stream = new MemoryStream ();
			new ImageWriter ().WritePng (Bytes (), width, height, ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray ();
		}

		/// <summary>RGBA bytes, top row first, as image files hold them.</summary>
		byte[] Bytes ()
		{
			return Enumerable.Range (0, height).Reverse ().SelectMany (row => pixels.Skip (row * width).Take (width))
				.SelectMany (c => new[] { c.r, c.g, c.b, c.a }).Select (v => (byte)Math.Round (Math.Clamp (v, 0, 1) * 255)).ToArray ();
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture (int width, int height, int depth) : base (width, height)
		{
		}
	}

	public class Camera : Component
	{
		public RenderTexture targetTexture;
		public Color backgroundColor;
		/// <summary>The viewport, as a part of the target: Render leaves the rest untouched.</summary>
		public Rect rect = new Rect (0, 0, 1, 1);

		/// <summary>
		/// Any Camera on an active object counts here, whereas Unity's Camera.main needs an enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera> (); } }

		public void Render ()
		{
			var t = targetTexture;
			for (int y = (int)(rect.y * t.height); y < (int)((rect.y + rect.height) * t.height); y++)
				for (int x = (int)(rect.x * t.width); x < (int)((rect.x + rect.width) * t.width); x++)
					t.pixels [y * t.width + x] = backgroundColor;
		}
	}

	public class WWWForm
	{
		MultipartFormDataContent content = new MultipartFormDataContent ();

		public void AddBinaryData (string fieldName, byte[] contents, string fileName, string mimeType)
		{
			var part = new ByteArrayContent (contents);
			part.Headers.ContentType = new MediaTypeHeaderValue (mimeType);
			content.Add (part, fieldName, fileName);
		}

		public byte[] data { get { return content.ReadAsByteArrayAsync ().Result; } }
	}
}
