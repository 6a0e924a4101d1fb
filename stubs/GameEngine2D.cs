// Stands in for the console SDK's 2D engine (Sce.PlayStation.HighLevel.GameEngine2D): the node
// tree, sprites and labels, the scheduler, actions, camera, director and the Input2 edge helper.
// Headless: Render lists what would be shown and hands it to StubScreen (Screen.cs) instead of
// painting it.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public delegate void DDraw ();

	public delegate void DSchedulerFunc (float dt);

	public class Node
	{
		public Vector2 Position;
		public Vector2 Scale = new Vector2 (1.0f, 1.0f);
		// Unit vector of the node's rotation.
		internal Vector2 Rotation = new Vector2 (1.0f, 0.0f);
		public bool Visible = true;
		public Node Parent;
		internal List<Node> Children = new List<Node> ();

		public event DDraw AdHocDraw;

		public virtual Camera2D Camera { get { return Parent == null ? null : Parent.Camera; } }

		// True while the node is in the tree of the scene the Director runs.
		public bool IsRunning {
			get {
				Node n = this;
				while (n.Parent != null)
					n = n.Parent;
				return Director.Instance != null && n == Director.Instance.CurrentScene;
			}
		}

		public void AddChild (Node child)
		{
			Children.Add (child);
			child.Parent = this;
		}

		public void RemoveChild (Node child, bool do_cleanup)
		{
			if (Children.Remove (child))
				child.Parent = null;
			if (do_cleanup)
				child.Cleanup ();
		}

		// Stops the node's and its descendants' scheduled functions and actions.
		internal void Cleanup ()
		{
			UnscheduleAll ();
			StopAllActions ();
			foreach (var c in Children.ToArray ())
				c.Cleanup ();
		}

		public void Rotate (float angle)
		{
			float c = FMath.Cos (angle), s = FMath.Sin (angle);
			Rotation = new Vector2 (Rotation.X * c - Rotation.Y * s, Rotation.X * s + Rotation.Y * c);
		}

		public void UnscheduleAll ()
		{
			Scheduler.Instance.UnscheduleAll (this);
		}

		public void RunAction (ActionBase action)
		{
			action.Target = this;
			ActionManager.Instance.Add (action);
			action.Run ();
		}

		public void StopAction (ActionBase action)
		{
			action.Stop ();
			ActionManager.Instance.Remove (action);
		}

		public void StopAllActions ()
		{
			ActionManager.Instance.RemoveAll (this);
		}

		public virtual void Draw ()
		{
		}

		// Size of what the node shows, from its local origin; nothing for a plain node.
		internal virtual Vector2 ContentSize { get { return new Vector2 (0.0f, 0.0f); } }

		// Local point to world: scale, rotate, move, then the same up the parents.
		internal Vector2 LocalToWorld (Vector2 p)
		{
			for (Node n = this; n != null; n = n.Parent) {
				p = new Vector2 (p.X * n.Scale.X, p.Y * n.Scale.Y);
				p = new Vector2 (p.X * n.Rotation.X - p.Y * n.Rotation.Y, p.X * n.Rotation.Y + p.Y * n.Rotation.X);
				p = p + n.Position;
			}
			return p;
		}

		/// <summary>World-space box around the node's content.</summary>
		public void GetContentWorldBounds (ref Bounds2 bounds)
		{
			var s = ContentSize;
			var a = LocalToWorld (new Vector2 (0.0f, 0.0f));
			var b = LocalToWorld (new Vector2 (s.X, 0.0f));
			var c = LocalToWorld (new Vector2 (0.0f, s.Y));
			var d = LocalToWorld (s);
			bounds.Min = new Vector2 (Math.Min (Math.Min (a.X, b.X), Math.Min (c.X, d.X)), Math.Min (Math.Min (a.Y, b.Y), Math.Min (c.Y, d.Y)));
			bounds.Max = new Vector2 (Math.Max (Math.Max (a.X, b.X), Math.Max (c.X, d.X)), Math.Max (Math.Max (a.Y, b.Y), Math.Max (c.Y, d.Y)));
		}

		internal void DrawHierarchy ()
		{
			if (!Visible)
				return;
			if (AdHocDraw != null)
				AdHocDraw ();
			Draw ();
			foreach (var c in Children.ToArray ())
				c.DrawHierarchy ();
		}
	}

	public class Scene : Node
	{
		readonly Camera2D camera = new Camera2D ();

		public override Camera2D Camera { get { return camera; } }
	}

	public class TextureInfo : IDisposable
	{
		public Texture2D Texture;
		public Vector2i NumTiles;
		public Vector2 TileSizeInPixelsf;

		public TextureInfo (Texture2D texture, Vector2i num_tiles)
		{
			Texture = texture;
			NumTiles = num_tiles;
			TileSizeInPixelsf = new Vector2 ((float)texture.Width / num_tiles.X, (float)texture.Height / num_tiles.Y);
		}

		public void Dispose ()
		{
		}
	}

	public class SpriteTile : Node
	{
		public TextureInfo TextureInfo;
		public Vector2i TileIndex2D;
		public bool FlipU;

		public SpriteTile (TextureInfo texture_info)
		{
			TextureInfo = texture_info;
		}

		// One tile of the sheet.
		internal override Vector2 ContentSize { get { return TextureInfo.TileSizeInPixelsf; } }

		public override void Draw ()
		{
			Director.Items.Add (TextureInfo.Texture.FileName);
		}
	}

	public class FontMap : IDisposable
	{
		public FontMap (Font font, int charset_size)
		{
		}

		public void Dispose ()
		{
		}
	}

	public class Label : Node
	{
		public string Text;
		public FontMap FontMap;
		public Color Color = new Color (1.0f, 1.0f, 1.0f, 1.0f);

		public Label (string text, FontMap fontmap)
		{
			Text = text;
			FontMap = fontmap;
		}

		// A label without text shows nothing.
		public override void Draw ()
		{
			if (!string.IsNullOrWhiteSpace (Text))
				Director.Items.Add ("\"" + Text + "\"");
		}
	}

	/// <summary>
	/// Batched sprite drawing: one Begin/End per texture; the screen line lists the file with the
	/// number of sprites added.
	/// </summary>
	public class SpriteRenderer
	{
		TextureInfo current;
		int count;

		public void BeginSprites (TextureInfo texture_info, int num_sprites)
		{
			current = texture_info;
			count = 0;
		}

		public void AddSprite (Vector2 position, Vector2 size, Vector2i tile_index, bool flip_u, float angle)
		{
			count++;
		}

		public void EndSprites ()
		{
			if (count > 0)
				Director.Items.Add (current.Texture.FileName + " x" + count);
			current = null;
			count = 0;
		}
	}

	/// <summary>
	/// Calls each scheduled function once a frame (or every interval). One entry per node and
	/// function; adding or removing entries while they run is safe.
	/// </summary>
	public class Scheduler
	{
		public static Scheduler Instance = new Scheduler ();

		class Entry
		{
			public Node Target;
			public DSchedulerFunc Func;
			public float Interval;
			public bool Paused;
			public float Elapsed;
			public bool Removed;
		}

		readonly List<Entry> entries = new List<Entry> ();

		Entry Find (Node target, DSchedulerFunc func)
		{
			foreach (var e in entries)
				if (e.Target == target && e.Func == func)
					return e;
			return null;
		}

		public void Schedule (Node target, DSchedulerFunc func, float interval = 0.0f, bool paused = false, int priority = 0)
		{
			var e = Find (target, func);
			if (e == null) {
				e = new Entry { Target = target, Func = func };
				entries.Add (e);
			}
			e.Interval = interval;
			e.Paused = paused;
		}

		public void Unschedule (Node target, DSchedulerFunc func)
		{
			var e = Find (target, func);
			if (e != null) {
				e.Removed = true;
				entries.Remove (e);
			}
		}

		internal void UnscheduleAll (Node target)
		{
			foreach (var e in entries.ToArray ())
				if (e.Target == target) {
					e.Removed = true;
					entries.Remove (e);
				}
		}

		internal void Update (float dt)
		{
			foreach (var e in entries.ToArray ()) {
				if (e.Removed || e.Paused)
					continue;
				e.Elapsed += dt;
				if (e.Elapsed < e.Interval)
					continue;
				float t = e.Elapsed;
				e.Elapsed = 0.0f;
				e.Func (t);
			}
		}
	}

	public abstract class ActionBase
	{
		public Node Target;
		public bool IsRunning;

		public virtual void Run ()
		{
			IsRunning = true;
		}

		public virtual void Stop ()
		{
			IsRunning = false;
		}

		public abstract void Update (float dt);
	}

	// Running actions of every node, in or out of the scene.
	internal class ActionManager
	{
		public static ActionManager Instance = new ActionManager ();

		readonly List<ActionBase> actions = new List<ActionBase> ();

		public void Add (ActionBase a)
		{
			if (!actions.Contains (a))
				actions.Add (a);
		}

		public void Remove (ActionBase a)
		{
			actions.Remove (a);
		}

		public void RemoveAll (Node target)
		{
			foreach (var a in actions.ToArray ())
				if (a.Target == target) {
					a.Stop ();
					actions.Remove (a);
				}
		}

		public void Update (float dt)
		{
			foreach (var a in actions.ToArray ()) {
				if (!actions.Contains (a))
					continue;
				if (a.IsRunning)
					a.Update (dt);
				if (!a.IsRunning)
					actions.Remove (a);
			}
		}
	}

	public class CallFunc : ActionBase
	{
		readonly Action func;

		public CallFunc (Action func)
		{
			this.func = func;
		}

		public override void Update (float dt)
		{
			func ();
			Stop ();
		}
	}

	public class DelayTime : ActionBase
	{
		public float Duration;
		float elapsed;

		public override void Run ()
		{
			base.Run ();
			elapsed = 0.0f;
		}

		public override void Update (float dt)
		{
			elapsed += dt;
			if (elapsed >= Duration)
				Stop ();
		}
	}

	public class Sequence : ActionBase
	{
		readonly List<ActionBase> actions = new List<ActionBase> ();
		int index;

		public void Add (ActionBase action)
		{
			actions.Add (action);
		}

		public override void Run ()
		{
			base.Run ();
			index = 0;
			if (actions.Count > 0)
				Start (actions[0]);
		}

		void Start (ActionBase a)
		{
			a.Target = Target;
			a.Run ();
		}

		// The frame's time goes to the current action; actions after it that take no time run in
		// the same frame.
		public override void Update (float dt)
		{
			while (index < actions.Count) {
				var a = actions[index];
				a.Update (dt);
				dt = 0.0f;
				if (a.IsRunning)
					return;
				index++;
				if (index < actions.Count)
					Start (actions[index]);
			}
			Stop ();
		}
	}

	public class RepeatForever : ActionBase
	{
		public ActionBase InnerAction;

		public override void Run ()
		{
			base.Run ();
			InnerAction.Target = Target;
			InnerAction.Run ();
		}

		public override void Update (float dt)
		{
			InnerAction.Update (dt);
			if (!InnerAction.IsRunning) {
				InnerAction.Run ();
				InnerAction.Update (0.0f);
			}
		}
	}

	public class Director
	{
		public static Director Instance;

		public Scene CurrentScene;
		public GraphicsContextAlpha GL;
		public SpriteRenderer SpriteRenderer = new SpriteRenderer ();

		// Fixed frame time, so runs repeat exactly.
		internal const float FrameTime = 1.0f / 60.0f;

		Director (GraphicsContext context)
		{
			GL = new GraphicsContextAlpha (context);
		}

		/// <summary>Starts the engine afresh: scheduler, actions, input and screen state.</summary>
		public static void Initialize (int sprites_capacity, int draw_helpers_capacity, GraphicsContext context)
		{
			System.IO.Directory.CreateDirectory ("/Documents");
			Instance = new Director (context);
			Scheduler.Instance = new Scheduler ();
			ActionManager.Instance = new ActionManager ();
			SystemEvents.Reset ();
			StubScreen.Reset ();
		}

		public void RunWithScene (Scene scene, bool manual_loop)
		{
			CurrentScene = scene;
		}

		public void Update ()
		{
			Scheduler.Instance.Update (FrameTime);
			ActionManager.Instance.Update (FrameTime);
		}

		// What the frame being drawn shows, in draw order.
		internal static readonly List<string> Items = new List<string> ();

		public void Render ()
		{
			Items.Clear ();
			CurrentScene.DrawHierarchy ();
			StubScreen.Show (Items);
		}

		public void PostSwap ()
		{
		}
	}

	/// <summary>Edges (Press) and levels (Down) of the pad buttons and the touch screen.</summary>
	public static class Input2
	{
		public class ButtonState
		{
			public bool Down;
			public bool Press;

			internal ButtonState (bool now, bool before)
			{
				Down = now;
				Press = now && !before;
			}
		}

		public class GamePadData
		{
			public ButtonState Left, Up, Right, Down, Circle, Cross, Start, L, R;
		}

		public class TouchData
		{
			public bool Down;
			public bool Press;
		}

		static ButtonState B (Sce.PlayStation.Core.Input.GamePadButtons b)
		{
			return new ButtonState ((SystemEvents.Current.Buttons & b) != 0, (SystemEvents.Previous.Buttons & b) != 0);
		}

		public static GamePadData GamePad0 {
			get {
				return new GamePadData {
					Left = B (Sce.PlayStation.Core.Input.GamePadButtons.Left),
					Up = B (Sce.PlayStation.Core.Input.GamePadButtons.Up),
					Right = B (Sce.PlayStation.Core.Input.GamePadButtons.Right),
					Down = B (Sce.PlayStation.Core.Input.GamePadButtons.Down),
					Circle = B (Sce.PlayStation.Core.Input.GamePadButtons.Circle),
					Cross = B (Sce.PlayStation.Core.Input.GamePadButtons.Cross),
					Start = B (Sce.PlayStation.Core.Input.GamePadButtons.Start),
					L = B (Sce.PlayStation.Core.Input.GamePadButtons.L),
					R = B (Sce.PlayStation.Core.Input.GamePadButtons.R),
				};
			}
		}

		public static TouchData Touch00 {
			get {
				bool now = SystemEvents.Current.Touched, before = SystemEvents.Previous.Touched;
				return new TouchData { Down = now, Press = now && !before };
			}
		}
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public struct Vector2i
	{
		public int X;
		public int Y;

		public Vector2i (int x, int y) { X = x; Y = y; }
	}

	public struct Bounds2
	{
		public Vector2 Min;
		public Vector2 Max;

		public Vector2 Center { get { return (Min + Max) / 2.0f; } }

		// Top left corner (y grows upward).
		public Vector2 Point01 { get { return new Vector2 (Min.X, Max.Y); } }
	}

	public class Camera2D
	{
		public Vector2 Center;
		// World units shown from the bottom to the top of the screen.
		float height = 544.0f;
		const float aspect = 960.0f / 544.0f;

		// World units equal screen pixels, origin at the bottom left.
		public void SetViewFromViewport ()
		{
			height = 544.0f;
			Center = new Vector2 (480.0f, 272.0f);
		}

		public void SetViewFromHeightAndCenter (float height, Vector2 center)
		{
			this.height = height;
			Center = center;
		}

		public Bounds2 CalcBounds ()
		{
			var half = new Vector2 (height * aspect / 2.0f, height / 2.0f);
			return new Bounds2 { Min = Center - half, Max = Center + half };
		}
	}

	public class GraphicsContextAlpha
	{
		public GraphicsContext Context;

		internal GraphicsContextAlpha (GraphicsContext context)
		{
			Context = context;
		}

		public void SetBlendMode (BlendMode mode)
		{
		}
	}
}
