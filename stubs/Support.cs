// Stands in for the SDK samples' helper class Support: sprite loading, sound and music players,
// the texture tile map store and the tile animation action.
using System.Collections.Generic;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

public class Support
{
	static readonly Dictionary<string, TextureInfo> textures = new Dictionary<string, TextureInfo> ();

	static TextureInfo LoadTiled (string filename, int x, int y)
	{
		string key = filename + ":" + x + "x" + y;
		TextureInfo info;
		if (!textures.TryGetValue (key, out info)) {
			info = new TextureInfo (new Texture2D (filename, false), new Vector2i (x, y));
			textures[key] = info;
		}
		return info;
	}

	/// <summary>A sprite showing one tile of an x by y tile sheet.</summary>
	public static SpriteTile TiledSpriteFromFile (string filename, int x, int y, int tile_index = 0)
	{
		var sprite = new SpriteTile (LoadTiled (filename, x, y));
		sprite.TileIndex2D = new Vector2i (tile_index % x, tile_index / x);
		return sprite;
	}

	/// <summary>Loads the sheet now so later sprites of it load from memory.</summary>
	public static void PrecacheTiledSprite (string filename, int x, int y)
	{
		LoadTiled (filename, x, y);
	}

	const string SoundFolder = "/Application/assets/sounds/";

	/// <summary>Sound effects by file name; plays nothing.</summary>
	public class SoundSystem
	{
		public static SoundSystem Instance = new SoundSystem ();

		readonly Dictionary<string, Sound> cache = new Dictionary<string, Sound> ();

		public void CheckCache (string name)
		{
			if (!cache.ContainsKey (name))
				cache[name] = new Sound (SoundFolder + name);
		}

		public void Play (string name)
		{
			CheckCache (name);
		}
	}

	/// <summary>Background music by file name; plays nothing.</summary>
	public class MusicSystem
	{
		public static MusicSystem Instance = new MusicSystem ();

		string playing;

		// Starts the music unless that same music is already playing.
		public void PlayNoClobber (string name)
		{
			if (playing == name)
				return;
			new Sound (SoundFolder + name).Dispose ();
			playing = name;
		}

		public void StopAll ()
		{
			playing = null;
		}
	}

	public class TextureTileMapManager
	{
	}

	/// <summary>
	/// Shows tiles start..end-1 of the sprite's sheet (just start when end is not above it),
	/// frame_time seconds each. With loop, or a count of 0, it runs forever; otherwise the range
	/// plays count times, then the sprite shows default_tile (start when left out) and IsDefault()
	/// is true until Reset().
	/// </summary>
	public class AnimationAction : ActionBase
	{
		readonly SpriteTile sprite;
		readonly int start, end, count, defaultTile;
		readonly float frameTime;
		readonly bool loop;
		float elapsed;
		bool finished;

		public AnimationAction (SpriteTile sprite, int start, int end, float frame_time, int count = 0, bool loop = false, int default_tile = -1)
		{
			this.sprite = sprite;
			this.start = start;
			this.end = end;
			this.frameTime = frame_time;
			this.count = count;
			this.loop = loop || count == 0;
			this.defaultTile = default_tile < 0 ? start : default_tile;
		}

		public void Reset ()
		{
			elapsed = 0.0f;
			finished = false;
			Show ();
		}

		public bool IsDefault ()
		{
			return finished;
		}

		// Shows the frame due at the start of this frame's time, so a run begins on its first tile.
		public override void Update (float dt)
		{
			Show ();
			elapsed += dt;
		}

		void Show ()
		{
			int frames = end > start ? end - start : 1;
			int i = (int)(elapsed / frameTime + 0.001f);
			int tile;
			if (!loop && i >= frames * count) {
				finished = true;
				tile = defaultTile;
			} else {
				tile = start + i % frames;
			}
			int cols = sprite.TextureInfo.NumTiles.X;
			sprite.TileIndex2D = new Vector2i (tile % cols, tile / cols);
		}
	}
}
