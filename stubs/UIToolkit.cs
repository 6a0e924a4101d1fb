// Stand-in for the console SDK's UI toolkit (Sce.PlayStation.HighLevel.UI): UISystem, its Scene and
// the widgets the store screen uses. Headless: Render prints the visible widgets' texts in draw order
// as the frame's screen line, and a touch that goes down inside a Button fires its ButtonAction.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public static class UISystem
	{
		static Scene currentScene;

		public static void Initialize(GraphicsContext graphics)
		{
			currentScene = null;
		}

		// The transition is not drawn; the scene shows at once.
		public static void SetScene(Scene scene, Transition transition)
		{
			currentScene = scene;
		}

		public static void Update(List<TouchData> touchDataList)
		{
			if (currentScene == null)
				return;
			foreach (TouchData touchData in touchDataList)
			{
				if (touchData.Status != TouchStatus.Down)
					continue;
				// -0.5..0.5 to screen pixels, origin top left.
				Button button = currentScene.RootWidget.ButtonAt((touchData.X + 0.5f) * 960f, (touchData.Y + 0.5f) * 544f);
				if (button != null)
					button.FireButtonAction();
			}
		}

		public static void Render()
		{
			var texts = new List<string>();
			if (currentScene != null)
				currentScene.RootWidget.CollectTexts(texts);
			StubScreen.Show(texts);
		}
	}

	public class Transition
	{
	}

	public class Scene
	{
		public Widget RootWidget { get; private set; }

		public Scene()
		{
			RootWidget = new Widget();
		}
	}

	public class Widget
	{
		readonly List<Widget> children = new List<Widget>();
		float x, y, width, height;

		public void SetPosition(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public void SetSize(float width, float height)
		{
			this.width = width;
			this.height = height;
		}

		public void AddChildLast(Widget child)
		{
			children.Add(child);
		}

		internal virtual string ScreenText { get { return null; } }

		internal void CollectTexts(List<string> texts)
		{
			// Quoted like the engine's Labels; blank texts show nothing.
			if (!string.IsNullOrWhiteSpace(ScreenText))
				texts.Add("\"" + ScreenText + "\"");
			foreach (Widget child in children)
				child.CollectTexts(texts);
		}

		// Topmost Button under the point (given in the parent's coordinates), or null.
		internal Button ButtonAt(float px, float py)
		{
			for (int i = children.Count - 1; i >= 0; i--)
			{
				Button hit = children[i].ButtonAt(px - x, py - y);
				if (hit != null)
					return hit;
			}
			Button button = this as Button;
			if (button != null && x <= px && px < x + width && y <= py && py < y + height)
				return button;
			return null;
		}
	}

	public class Label : Widget
	{
		public string Text { get; set; } = "";

		internal override string ScreenText { get { return Text; } }
	}

	public class Button : Widget
	{
		public string Text { get; set; } = "";

		public event EventHandler ButtonAction;

		internal override string ScreenText { get { return Text; } }

		internal void FireButtonAction()
		{
			if (ButtonAction != null)
				ButtonAction(this, EventArgs.Empty);
		}
	}
}
