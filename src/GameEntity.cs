using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// Base of the player, shots, effects, enemies, generators and devices. It ticks every frame
	/// from construction on; callers add it to the World themselves.
	/// </summary>
	public class GameEntity : Node
	{
		public GameEntity()
		{
			Scheduler.Instance.Schedule(this, Tick, 0.0f, false);
		}

		public virtual void Tick(float dt)
		{
		}

		/// <summary>
		/// Leaves the World with cleanup, so Tick and actions stop and IsRunning turns false. Safe
		/// to call twice or from the entity's own Tick; it never touches the classes' lists. The
		/// arguments are not used.
		/// </summary>
		public void Die(object aobjCause = null, float afltTime = 0.0f)
		{
			if (Parent != null)
			{
				Parent.RemoveChild(this, true);
			}
			else
			{
				StopAllActions();
				UnscheduleAll();
			}
		}

		/// <summary>
		/// World centre of the node's content.
		/// </summary>
		public static Vector2 GetCollisionCenter(Node node)
		{
			Bounds2 bounds = new Bounds2();
			node.GetContentWorldBounds(ref bounds);
			return bounds.Center;
		}

		public virtual void CollideTo(GameEntity owner, Node collider)
		{
		}

		public virtual void CollideFrom(GameEntity owner, Node collider)
		{
		}
	}
}
