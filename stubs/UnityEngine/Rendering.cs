// Stand-in for UnityEngine's rendering types: Camera, Canvas, Renderer, Material, Texture, Texture2D and Sprite. Nothing is drawn; they keep their state, and textures keep their image bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float aspect { get; } = 16f / 9f;

		/// <summary>The first enabled camera tagged "MainCamera"; failing that, the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
	}

	/// <summary>The root of a UI; only its enabled state and GameObject matter here.</summary>
	public class Canvas : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] mats = new Material[0];
		bool instanced;

		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set { mats = value != null ? (Material[])value.Clone() : new Material[0]; instanced = false; } }

		/// <summary>Like Unity: the first read gives this renderer its own copies of its materials.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					for (int i = 0; i < mats.Length; i++)
						if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
					instanced = true;
				}
				return (Material[])mats.Clone();
			}
			set { mats = value != null ? (Material[])value.Clone() : new Material[0]; instanced = true; }
		}

		public Material material
		{
			get
			{
				if (mats.Length == 0) { mats = new[] { new Material() }; instanced = true; }
				return materials[0];
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material() { name = ""; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get; set; } = Color.white;
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] image;   // the encoded PNG/JPG last loaded, if any

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }

		/// <summary>Reads the size from PNG or JPG bytes; other data is refused (returns false, texture unchanged).</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			int w = 0, h = 0;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = BigEndian(data, 16, 4);
				h = BigEndian(data, 20, 4);
			}
			else if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + BigEndian(data, i + 2, 2))
				{
					byte m = data[i + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = BigEndian(data, i + 5, 2);
						w = BigEndian(data, i + 7, 2);
						break;
					}
				}
			}
			if (w <= 0 || h <= 0) return false;
			width = w;
			height = h;
			image = (byte[])data.Clone();
			return true;
		}

		/// <summary>The loaded PNG as it was, or a transparent PNG of this size.</summary>
		public byte[] EncodeToPNG()
		{
			if (image != null && image[0] == 0x89) return (byte[])image.Clone();
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 4], 0, 1 + width * 4);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var ihdr = new byte[13];
			PutBigEndian(ihdr, 0, width);
			PutBigEndian(ihdr, 4, height);
			ihdr[8] = 8; ihdr[9] = 6;   // 8 bits, RGBA
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static int BigEndian(byte[] d, int at, int n)
		{
			int v = 0;
			for (int i = 0; i < n; i++) v = (v << 8) | d[at + i];
			return v;
		}

		static void PutBigEndian(byte[] d, int at, int v)
		{
			for (int i = 0; i < 4; i++) d[at + i] = (byte)(v >> (24 - 8 * i));
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			var tail = new byte[4];
			PutBigEndian(tail, 0, (int)~crc);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			s.Write(tail, 0, 4);
		}
	}

	public class Sprite : Object
	{
		public Sprite() { name = ""; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null) return null;
			return new Sprite { name = texture.name };
		}
	}
}
