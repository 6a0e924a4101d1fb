/*
 * Creates an explosion effect entity. The constructor loads an 8 by 8 tiled sheet, builds an
 * animation action on that sprite and adds the entity to the world.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public class EffectAtari :GameEntity
	{

		/// <summary>
		/// 爆発Actionsを作ってみたよ
		/// 
		/// </summary>
		/// <value>消えない</value>
		public static LinkedList<EffectAtari> EffectAtaris { get; set; }

		public SpriteTile Sprite  { get; set; }


		public Support.AnimationAction Animation{ get; set; }


		public EffectAtari (Vector2 aVecPos)
		{
			Sprite = Support.TiledSpriteFromFile ("/Application/assets/Bakuhatu00.png", 8, 8,0);

			Animation = new Support.AnimationAction (Sprite, 24, 32, 0.1333333334f,0,true,0);

			Game.Instance.World.AddChild (this);
		}

		/// <summary>
		/// Tick呼ぶ
		/// </summary>
		/// <param name="dt">時間です☆(*＾＾*) !!!!!!!!</param>
		public override void Tick (float dt)
		{
			// Has no per-frame logic of its own beyond the base Tick.
			base.Tick (dt);
		}
	}
}
