using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// The stage terrain: one byte a 64-pixel cell, indexed [column, row from the top], so world
	/// position (X, Y) is cell [X / 64, MapHeight - 1 - Y / 64]. 7 is solid, anything else is
	/// open floor.
	/// </summary>
	public static class Map
	{
		public static byte[,] pbytMap = new byte[0, 0];
		public static int MapHeight = 0;

		/// <summary>
		/// Empties the terrain; until the next load every check fails and nothing is drawn.
		/// </summary>
		public static void MapsInit()
		{
			pbytMap = new byte[0, 0];
			MapHeight = 0;
		}

		/// <summary>
		/// Makes a width by height terrain, solid everywhere except under the stage data's cells,
		/// which are floor unless the cell is "L0" (wall). The data rows lie from the top row down,
		/// as MapDevice.MapDevicesLoad reads them.
		/// </summary>
		public static void MapsLoad(int aintWidth, int aintHeight, int aintMapNo, int aintMapRnd)
		{
			MapHeight = aintHeight;
			pbytMap = new byte[aintWidth, aintHeight];
			for (int x = 0; x < aintWidth; x++)
			{
				for (int y = 0; y < aintHeight; y++)
				{
					pbytMap[x, y] = (byte)LevelBackChip.Kabe;
				}
			}

			string[] strRows = new MapDeviceData().strMapDeviceData(aintMapNo, aintMapRnd);
			for (int y = 0; y < strRows.Length; y++)
			{
				for (int x = 0; strRows[y].Substring(x, 2) != "Qx"; x += 2)
				{
					if (strRows[y].Substring(x, 2) == "L0")
					{
						pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
					}
					else
					{
						pbytMap[x / 2, y] = (byte)LevelBackChip.Road;
					}
				}
			}
		}

		/// <summary>
		/// True when the rectangle placed at the position (X and Y offsets from it, Width to the
		/// right, Height upward) lies inside the map on open cells only.
		/// </summary>
		public static bool MapChk(Rectangle recAtari, Vector2 vecPos)
		{
			float fltLeft = vecPos.X + recAtari.X;
			float fltBottom = vecPos.Y + recAtari.Y;
			int intX0 = (int)System.Math.Floor(fltLeft / 64.0f);
			int intX1 = (int)System.Math.Ceiling((fltLeft + recAtari.Width) / 64.0f) - 1;
			int intY0 = (int)System.Math.Floor(fltBottom / 64.0f);
			int intY1 = (int)System.Math.Ceiling((fltBottom + recAtari.Height) / 64.0f) - 1;

			if (intX0 < 0 || intY0 < 0 || intX1 >= pbytMap.GetLength(0) || intY1 >= MapHeight)
			{
				return false;
			}
			for (int x = intX0; x <= intX1; x++)
			{
				for (int y = intY0; y <= intY1; y++)
				{
					if (pbytMap[x, MapHeight - 1 - y] == (byte)LevelBackChip.Kabe)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// When the rectangle overlaps a solid cell (a gate or wall closed on it), the shortest
		/// straight push up to one cell that frees it; otherwise zero.
		/// </summary>
		public static Vector2 MovMapChk(Rectangle recAtari, Vector2 vecPos)
		{
			if (MapChk(recAtari, vecPos))
			{
				return new Vector2(0.0f, 0.0f);
			}
			for (int i = 1; i <= 64; i++)
			{
				if (MapChk(recAtari, vecPos + new Vector2(i, 0.0f))) return new Vector2(i, 0.0f);
				if (MapChk(recAtari, vecPos + new Vector2(-i, 0.0f))) return new Vector2(-i, 0.0f);
				if (MapChk(recAtari, vecPos + new Vector2(0.0f, i))) return new Vector2(0.0f, i);
				if (MapChk(recAtari, vecPos + new Vector2(0.0f, -i))) return new Vector2(0.0f, -i);
			}
			return new Vector2(0.0f, 0.0f);
		}

		/// <summary>
		/// Registers the cells in the window around the camera that the devices use (X -600 to
		/// +500, Y -400 to +300 of the centre) with their block02.png tile.
		/// </summary>
		public static void MapDraw()
		{
			Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
			int intX0 = System.Math.Max(0, (int)System.Math.Floor((camera.Center.X - 600.0f) / 64.0f));
			int intX1 = System.Math.Min(pbytMap.GetLength(0) - 1, (int)System.Math.Floor((camera.Center.X + 500.0f) / 64.0f));
			int intY0 = System.Math.Max(0, (int)System.Math.Floor((camera.Center.Y - 400.0f) / 64.0f));
			int intY1 = System.Math.Min(MapHeight - 1, (int)System.Math.Floor((camera.Center.Y + 300.0f) / 64.0f));

			for (int y = intY0; y <= intY1; y++)
			{
				for (int x = intX0; x <= intX1; x++)
				{
					Vector2 vecPos = new Vector2(x * 64, y * 64);
					if (camera.Center.X - 600.0f < vecPos.X && camera.Center.X + 500.0f > vecPos.X
					 && camera.Center.Y - 400.0f < vecPos.Y && camera.Center.Y + 300.0f > vecPos.Y)
					{
						Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.Map, vecPos, new Vector2i(pbytMap[x, MapHeight - 1 - y], 0), false);
					}
				}
			}
		}
	}
}
