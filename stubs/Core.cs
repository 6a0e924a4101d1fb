// Stands in for the console SDK's core library (Sce.PlayStation.Core): vectors, rectangle, FMath,
// the graphics context, textures, fonts, audio and the system event pump. Headless: nothing is
// drawn or played; loaders only open the files they are given.
using System;
using System.IO;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2 (float x, float y) { X = x; Y = y; }
		public Vector2 (float xy) { X = xy; Y = xy; }

		public float LengthSquared () { return X * X + Y * Y; }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.X + b.X, a.Y + b.Y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.X - b.X, a.Y - b.Y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.X, -a.Y); }
		public static Vector2 operator * (Vector2 a, float f) { return new Vector2 (a.X * f, a.Y * f); }
		public static Vector2 operator * (float f, Vector2 a) { return new Vector2 (a.X * f, a.Y * f); }
		public static Vector2 operator / (Vector2 a, float f) { return new Vector2 (a.X / f, a.Y / f); }
	}

	public struct Rectangle
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;

		public Rectangle (float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
	}

	public static class FMath
	{
		public const float PI = (float)Math.PI;

		public static float Sin (float x) { return (float)Math.Sin (x); }
		public static float Cos (float x) { return (float)Math.Cos (x); }
		public static float Sqrt (float x) { return (float)Math.Sqrt (x); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
	}

	// Maps the device's read-only "/Application/..." folder to the program's output folder.
	internal static class DevicePath
	{
		public static string Map (string path)
		{
			if (path.StartsWith ("/Application/"))
				return Path.Combine (AppContext.BaseDirectory, path.Substring ("/Application/".Length));
			return path;
		}

		// Opens and closes the file, throwing as the device does when it is missing.
		public static void Open (string path)
		{
			using (File.OpenRead (Map (path))) { }
		}
	}
}

namespace Sce.PlayStation.Core.Graphics
{
	public enum BlendMode { Normal }

	public struct Color
	{
		public float R;
		public float G;
		public float B;
		public float A;

		public Color (float r, float g, float b, float a) { R = r; G = g; B = b; A = a; }
	}

	public class GraphicsContext
	{
		public void SetClearColor (float r, float g, float b, float a) { }

		public void Clear () { }

		public void SwapBuffers () { }
	}

	public class Texture2D : IDisposable
	{
		public int Width;
		public int Height;
		internal string FileName;

		public Texture2D (string filename, bool mipmap)
		{
			FileName = Path.GetFileName (filename);
			// Size from the PNG header (IHDR width and height, big-endian at byte 16).
			using (var fs = File.OpenRead (Sce.PlayStation.Core.DevicePath.Map (filename))) {
				var head = new byte[24];
				fs.ReadExactly (head, 0, 24);
				Width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
				Height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
			}
		}

		public void Dispose () { }
	}
}

namespace Sce.PlayStation.Core.Imaging
{
	public class Font : IDisposable
	{
		public Font (string filename, int size)
		{
			Sce.PlayStation.Core.DevicePath.Open (filename);
		}

		public void Dispose () { }
	}
}

namespace Sce.PlayStation.Core.Audio
{
	// A sound effect or music file; plays nothing.
	public class Sound : IDisposable
	{
		public Sound (string filename)
		{
			Sce.PlayStation.Core.DevicePath.Open (filename);
		}

		public void Dispose () { }
	}
}
