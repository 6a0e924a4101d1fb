/*
 * Tracks every live enemy of this kind in one shared static linked list, which EnemyKarakuri00Init
 * must create before the counting and hit-test methods run, because they iterate it without a null
 * check. The constructor treats the given point as the enemy's centre and builds sixteen
 * directional animations. It also sets HP, joins the list and the world, and picks an AI core.
 * Each Tick applies bomb and shot damage, and on death drops items, adds score and removes itself.
 * Otherwise it carries out the AI's current attack and move and then advances or refills the AI
 * queue. MovChk moves the enemy one axis at a time, by whole pixels that the map accepts.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using Sce.PlayStation.HighLevel.UI;

namespace TowerAndShooting2
{
	/// <summary>
	/// カラクリ00
	/// </summary>
	public class EnemyKarakuri00:GameEntity
	{
		/// <summary>
		/// Filled by AddFirst in EnemyKarakuri00AddChild, so the newest enemy comes first; Tick
		/// removes an enemy when it dies.
		/// </summary>
		public static LinkedList<EnemyKarakuri00> EnemyKarakuri00s { get; set; }
		/// <summary>
		/// Bomb hits take 4 HP and shot hits take 3, and death needs HP below zero. From 25, eight
		/// shots leave 1 and the ninth gives -2, so nine shots kill; a bomb kills on its seventh
		/// tick (25-28=-3).
		/// </summary>
		private const int cintHPMax = 25;
		
		public int IntHP;
		/// <summary>
		/// Set only by the playerR move operation and read by Attack00, so shots fly along the
		/// angle captured then, not the current one.
		/// </summary>
		public float PPlayerR;
		public EnemyAICore enemyAI = null;
		public int IntGeneratorNo;
		/// <summary>
		/// Also the offset from Position (top-left) to the centre used for hit tests and effects:
		/// centre = Position + (32,32).
		/// </summary>
		public float fltAtariR = 32f;
		/// <summary>
		/// Passed with a candidate position to Map.MapChk in MovChk.
		/// </summary>
		public Rectangle RecAtari = new Rectangle(4f,-4f,56f,52f);
		public AICategory AIType;
		/// <summary>
		/// Chooses the AI core size in the constructor and the routine used when the AI queue is
		/// refilled.
		/// </summary>
		public enum AICategory{
			None,//通常
			Tama2,//2差で回避
			Tama5,//5差で回避
			}

		/// <summary>
		/// その時のエネミーの数を返す
		/// </summary>
		/// <returns></returns>
		public static int EnemyKarakuri00Max()
		{
			// Counts by walking the list, so the result equals the list's Count.
			int ret = 0;
			foreach(EnemyKarakuri00 objKarakuri00 in EnemyKarakuri00s)
			{

				ret++;
			}
			return ret;
		}

		/// <summary>
		/// その時の指定ジェネレーターのエネミー数を返す
		/// </summary>
		/// <param name="aintGenerator"></param>
		/// <returns></returns>
		public static int EnemyKarakuri00Max(int aintGenerator)
		{
			int ret = 0;
			foreach(EnemyKarakuri00 objKarakuri00 in EnemyKarakuri00s)
			{
				if(aintGenerator == objKarakuri00.IntGeneratorNo)
					ret++;
			}
			return ret;
		}

		/// <summary>
		/// vecPosから一番近いカラクリ00の位置を返す
		/// </summary>
		/// <param name="vecPos"></param>
		/// <returns></returns>
		public static Vector2 EnemyKarakuri001banTikai(Vector2 vecPos)
		{
			// Enemies 1000 or more away are ignored; if none is closer, or the list is null, the
			// result is (0,0) in both cases.
			float kyori = 1000f;
			Vector2 ret = new Vector2(0f,0f);
			if(EnemyKarakuri00s == null)return ret;
			float kyori2;
			foreach(EnemyKarakuri00 objKarakuri00 in EnemyKarakuri00s)
			{
				kyori2 = objKarakuri00.EnemyKarakuri00Kyori(vecPos);
				// Strict less-than keeps the earlier entry on a tie, which is the more recently
				// added enemy.
				if(kyori2<kyori){kyori = kyori2;ret = objKarakuri00.Position;}
			}
			return ret;
		}

		/// <summary>
		/// 自機側から呼び出す当たり判定処理
		/// </summary>
		/// <param name="fltHantei"></param>
		/// <param name="vecPosition"></param>
		/// <returns></returns>
		public static bool EnemyKarakuri00Hantei(float fltHantei,Vector2 vecPosition)
		{
			// The list must have been created by EnemyKarakuri00Init, because foreach over null
			// throws. Only the first enemy hit spawns an effect and returns true.
			foreach(EnemyKarakuri00 objKarakuri00 in EnemyKarakuri00s)
			{
				// Both circles are tested at the enemy's centre, found by adding the radius to
				// each coordinate of Position.
				if(PlayerTama.TamaHantei(objKarakuri00.fltAtariR,new Vector2(objKarakuri00.Position.X+objKarakuri00.fltAtariR,objKarakuri00.Position.Y+objKarakuri00.fltAtariR),fltHantei,vecPosition))
				{
					new EffectBakuhatu(new Vector2(objKarakuri00.Position.X+objKarakuri00.fltAtariR,objKarakuri00.Position.Y+objKarakuri00.fltAtariR),7,false,false);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public static void EnemyKarakuri00Init()
		{
			// Later calls first call Die on every enemy and only then empty the list, because
			// removing nodes inside the foreach would make the enumerator throw.
			if(EnemyKarakuri00s == null)
				EnemyKarakuri00s = new System.Collections.Generic.LinkedList<EnemyKarakuri00>();
			else
			{
				foreach (EnemyKarakuri00 enemy in EnemyKarakuri00s)
				{
					enemy.Die();
				}
				int intCount = EnemyKarakuri00s.Count;
				for (int i = 0; i < intCount; ++i)
				{
					EnemyKarakuri00s.RemoveFirst();
				}
				EnemyKarakuri00s.Clear();
			}
		}
		
		/// <summary>
		/// インスタンスデータ退避
		/// </summary>
		public SpriteTile Sprite { get; set; }
		
		/// <summary>
		/// インスタンスデータ退避　アニメーション
		/// </summary>
		public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
		
		/// <summary>
		/// 画像の種類
		/// </summary>
		public string CurrentAnimation { get; set; }
		
		/// <summary>
		/// 自分のクラスとエンティティの距離のみ返す
		/// </summary>
		public float EnemyKarakuri00Kyori(Vector2 vecEntity)
		{
			// Measured from Position, the top-left corner, not from the centre; a difference of
			// (3,4) gives 5.
			Vector2 vecKyori = new Vector2(Position.X-vecEntity.X,Position.Y-vecEntity.Y);
			return FMath.Sqrt(vecKyori.X*vecKyori.X+vecKyori.Y*vecKyori.Y);
		}

		/// <summary>
		/// 定型処理まとめ
		/// </summary>
		public void EnemyKarakuri00AddChild()
		{
			// The table ranges group tiles by direction in blocks of eight: Right from 0, Left
			// from 8, Down from 16, Up from 24.
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Inosisi06.png", 8, 4);
			Dictionary<string, Support.AnimationAction> animationTables =
				new Dictionary<string, Support.AnimationAction>();
			animationTables.Add("UpIdle", new Support.AnimationAction(Sprite,24,24,0.5f,1,false,24));
			animationTables.Add("UpWalk", new Support.AnimationAction(Sprite,25,27,0.25f));
			animationTables.Add("UpAttack", new Support.AnimationAction(Sprite,27,30,0.25f,1,false,24));
			animationTables.Add("UpDamage", new Support.AnimationAction(Sprite,29,32,0.2f/1.5f,5,false,24));
			animationTables.Add("DownIdle", new Support.AnimationAction(Sprite,16,16,0.5f,1,false,16));
			animationTables.Add("DownWalk", new Support.AnimationAction(Sprite,17,19,0.25f));
			animationTables.Add("DownAttack", new Support.AnimationAction(Sprite,19,22,0.25f,1,false,16));
			animationTables.Add("DownDamage", new Support.AnimationAction(Sprite,21,24,0.2f/1.5f,5,false,16));
			animationTables.Add("LeftIdle", new Support.AnimationAction(Sprite,8,8,0.5f,1,false,8));
			animationTables.Add("LeftWalk", new Support.AnimationAction(Sprite,9,11,0.25f));
			animationTables.Add("LeftAttack", new Support.AnimationAction(Sprite,11,14,0.25f,1,false,8));
			animationTables.Add("LeftDamage", new Support.AnimationAction(Sprite,13,16,0.2f/1.5f,5,false,8));
			animationTables.Add("RightIdle", new Support.AnimationAction(Sprite,0,0,0.5f,1,false,0));
			animationTables.Add("RightWalk", new Support.AnimationAction(Sprite,1,3,0.25f));
			animationTables.Add("RightAttack", new Support.AnimationAction(Sprite,3,6,0.25f,1,false,0));
			animationTables.Add("RightDamage", new Support.AnimationAction(Sprite,5,8,0.2f/1.5f,5,false,0));
			AnimationTable = animationTables;
			// CurrentAnimation is still null here, so SetAnimation stops nothing; AnimationTable
			// must already be set or the lookup fails.
			SetAnimation("DownIdle");
			IntHP = cintHPMax;
			EnemyKarakuri00s.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}

		/// <summary>
		/// コンストラク
		/// </summary>
		/// <param name="aVecPos">スクリーン上の座標</param>
		/// <param name="aIntGeneratorNo">ジェネレーター番号</param>
		/// <param name="aAIType">AIの種類</param>
		public EnemyKarakuri00(Vector2 aVecPos,int aIntGeneratorNo = 0,AICategory aAIType = AICategory.None)
		{
			// A centre of (100,100) gives Position (68,68).
			Position = new Vector2(aVecPos.X-fltAtariR,aVecPos.Y-fltAtariR);
			IntGeneratorNo = aIntGeneratorNo;
			AIType = aAIType;
			EnemyKarakuri00AddChild();
			// Tama5 gets a core built with 15; None and Tama2 get 11.
			if(AIType == AICategory.Tama5){enemyAI = new EnemyAICore(15);}
			else{enemyAI = new EnemyAICore(11);}
		}
		
		/// <summary>
		/// 画像の種類変更
		/// </summary>
		/// <param name="animation">アニメーションの名前</param>
		public void SetAnimation(string animation)
		{
			// Any name missing from AnimationTable throws KeyNotFoundException. Reset after
			// RunAction restarts the new animation even when the same name is set again.
			if(CurrentAnimation != null)
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			CurrentAnimation = animation;
			Sprite.RunAction(AnimationTable[animation]);
			AnimationTable[animation].Reset();
		}
		
		/// <summary>
		/// メイン処理
		/// </summary>
		public override void Tick(float dt)
		{
			//ポーズ中は描画のみ
			if(Game.Instance.FlgPause){
				// While paused, no damage, AI or movement happens; only drawing is registered.
				if(Visible){
					// The cull window is lopsided around the camera centre. With the centre at
					// (1000,500), Position must lie in X (400,1500) and Y (100,800).
					Camera2D cam = (Camera2D)Director.Instance.CurrentScene.Camera;
					//抽出条件
					if(cam.Center.X - 600f < Position.X &&
					   cam.Center.X + 500f > Position.X &&
					   cam.Center.Y - 400f < Position.Y &&
					   cam.Center.Y + 300f > Position.Y ){	
						//描画処理
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Karakuri00,Position,Sprite.TileIndex2D,Sprite.FlipU);
					}
				}
				return;
			}
			//プレイヤーの攻撃との当たり判定
			if(Game.Instance.Player.PlayerItem.IntBomb00Time > 0
			   &&Game.Instance.Player.PlayerKyori(Position)<Item.IntBomb00Kyori)
			{
				// Runs on every frame while the bomb timer is positive and the player is in range,
				// so damage is dealt each frame, not once per bomb.
				new EffectBakuhatu(new Vector2(Position.X+fltAtariR,Position.Y+fltAtariR),6,false,false);
				IntHP -= 4;
				//HPが0以下になったら
				if(IntHP<0)
				{
					//ドロップアイテム処理
					if(!DropItem.DropItemHoming(Position,15,40,50,100,IntGeneratorNo))
						DropShotItem.DropItemHoming(Position,70,130,150,165,177,184);
					
					//スコアたす
					Game.Instance.Player.LngScore += 30L;
					
					//エフェクト一気に出す
					for (int j = 0; j < 2; j++)
					{
						// i takes 5, 3 and 1, and two passes give six explosions at the centre.
						for (int i = 5; i > 0; i -= 2)
						{
							new EffectBakuhatu (new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), i, false, false);
						}
					}
					//更に書き換え
					Die();
					//リストから削除
					EnemyKarakuri00s.Remove (this);
					// Returning skips the shot test, AI and drawing for an enemy that has just
					// left the list.
					return;
				}
				//HPが0以上なら
				else
				{
					//アニメ
					if(!Anime.ISDamage(CurrentAnimation)
					   ||AnimationTable[CurrentAnimation].IsDefault())
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
				}
			}
			// Checked even after bomb damage in the same frame, so both can land at once for 7 HP.
			if(PlayerTama.PlayerTamaHantei(fltAtariR,new Vector2(Position.X+fltAtariR,Position.Y+fltAtariR)))
			{
				IntHP -= 3;
				//HPが0以下になったら
				if(IntHP<0)
				{
					//スコアたす
					Game.Instance.Player.LngScore += 60L;
					
					//ドロップアイテム処理
					if(!DropItem.DropItemHoming(Position,20,50,60,120,IntGeneratorNo))
						DropShotItem.DropItemHoming(Position,80,150,175,195,210,225);
					
					//エフェクト一気に出す
					for (int j = 0; j < 2; j++)
					{
						for (int i = 5; i > 0; i -= 2)
						{
							new EffectBakuhatu (new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), i, false, false);
						}
					}
					//更に書き換え
					Die();
					//リストから削除
					EnemyKarakuri00s.Remove (this);
					return;
				}
				//HPが0以上なら
				else
				{
					//アニメ
					if(!Anime.ISDamage(CurrentAnimation)
					   ||AnimationTable[CurrentAnimation].IsDefault())
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
				}
			}
			else
			{
				//アニメ
				if(!Anime.ISDamage(CurrentAnimation)
				   ||AnimationTable[CurrentAnimation].IsDefault())
				{
					//プレイヤーとの角度
					float fltPR = Game.Instance.Player.PlayerAtan2(Position);
					// The AI is read only from slot 0, and only when no damage animation is
					// playing or it has returned to default.
					if(enemyAI.SctEnemyAI[0].OpeAttack==EnemyAICore.OperationTypeAttack.Attack00)
					{
						// Speed 6 along (sin, cos) of the stored angle, the same axis convention
						// used for movement below.
						EnemyTama00.EnemyTama00s.funcEnable(
							new Vector2(Position.X+fltAtariR,Position.Y+fltAtariR)
							,new Vector2(6f*FMath.Sin(PPlayerR),6f*FMath.Cos(PPlayerR))
							,EnemyTama00.EnemyTama00Category.Normal00,720,0f,0);
						SetAnimation(Anime.AttackAnime(CurrentAnimation));
					}
					if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
					{
						// MovChk truncates each axis: straight toward the player gives 2 px; at
						// 45° each part is about 1.70 and moves 1 px.
						Vector2 vecMov = new Vector2(FMath.Sin(fltPR)*2.4f,FMath.Cos(fltPR)*2.4f);
						MovChk(vecMov.X,vecMov.Y);
						string anime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
						if(anime!=CurrentAnimation){SetAnimation(anime);}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
					{
						// The same step with the sign flipped moves directly away from the player.
						Vector2 vecMov = new Vector2(FMath.Sin(fltPR)*-2.4f,FMath.Cos(fltPR)*-2.4f);
						MovChk(vecMov.X,vecMov.Y);
						string anime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
						if(anime!=CurrentAnimation){SetAnimation(anime);}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerRight)
					{
						// Adding a quarter turn and negating gives a sideways step around the
						// player.
						Vector2 vecMov = new Vector2(FMath.Sin(fltPR+FMath.PI/2)*-2.4f,FMath.Cos(fltPR+FMath.PI/2)*-2.4f);
						MovChk(vecMov.X,vecMov.Y);
						string anime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
						if(anime!=CurrentAnimation){SetAnimation(anime);}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerLeft)
					{
						Vector2 vecMov = new Vector2(FMath.Sin(fltPR-FMath.PI/2)*-2.4f,FMath.Cos(fltPR-FMath.PI/2)*-2.4f);
						MovChk(vecMov.X,vecMov.Y);
						string anime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
						if(anime!=CurrentAnimation){SetAnimation(anime);}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.playerR)
					{
						// Only records the angle, with no movement or animation change.
						PPlayerR = fltPR;
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.Tyokusin)
					{
						// At length 1, MovChk would drop both parts of a diagonal step, so each
						// part is rounded to a whole pixel first.
						Vector2 vecMov = new Vector2(FMath.Sin(fltPR)*1f,FMath.Cos(fltPR)*1f);
						float x = (float)System.Math.Round(vecMov.X);float y = (float)System.Math.Round(vecMov.Y);
						MovChk(x,y);
						string anime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
						if(anime!=CurrentAnimation){SetAnimation(anime);}
					}
					else
					{
						string anime = Anime.IdleAnime(CurrentAnimation);
						if(anime!=CurrentAnimation){SetAnimation(anime);}
					}

				}
				// When the queue is empty it is refilled according to distance; otherwise it moves
				// on to the next queued operation.
				if(enemyAI.IsClear())
				{
					//プレイヤーとの距離によって処理を変える
					if(Game.Instance.Player.PlayerKyori(Position)<700f)
					{
						// Any AIType value outside the three named ones falls through to
						// EnemyAISeiton00.
						if(AIType == AICategory.None)enemyAI.EnemyAIRenda00();
						else if(AIType == AICategory.Tama2)enemyAI.EnemyAIRenda01();
						else if(AIType == AICategory.Tama5)enemyAI.EnemyAIRenda02();
						else enemyAI.EnemyAISeiton00();
					}
					else
					{
						// Used when the player is 700 or more away.
						enemyAI.EnemyAINotMov00();
					}
				}
				else enemyAI.EnemyAIShift();
			}

			// Same culling and batch registration as in the paused branch.
			if(Visible){
				Camera2D cam = (Camera2D)Director.Instance.CurrentScene.Camera;
				//抽出条件
				if(cam.Center.X - 600f < Position.X &&
				   cam.Center.X + 500f > Position.X &&
				   cam.Center.Y - 400f < Position.Y &&
				   cam.Center.Y + 300f > Position.Y ){	
					//描画処理
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Karakuri00,Position,Sprite.TileIndex2D,Sprite.FlipU);
				}
			}
		}
		/// <summary>
		/// 移動するための当たり判定チェック
		/// </summary>
		private void MovChk(float fltMovX,float fltMovY)
		{
			// For each axis, MovChk tries steps from the truncated length down to 1 and takes the
			// first one MapChk accepts. If none is accepted, that axis does not move. A length of
			// 0.9 truncates to 0 and runs no loop.
			if(fltMovX > 0)
			{
				for(int i = (int)fltMovX;i > 0;i--)
				{
					//自機側から適切かどうか判定
					if(Map.MapChk(RecAtari,new Vector2(Position.X+i,Position.Y)))
					{
						Position += new Vector2(i,0);
						break;
					}
				}
			}
			else if(fltMovX < 0)
			{
				// (int)-2.4 is -2, so the loop tries -2 and then -1, moving toward zero.
				for(int i = (int)fltMovX;i < 0;i++)
				{
					//自機側から適切かどうか判定
					if(Map.MapChk(RecAtari,new Vector2(Position.X+i,Position.Y)))
					{
						Position += new Vector2(i,0);
						break;
					}
				}
			}
			
			// Y is tested after X has moved, so its check uses the updated X position.
			if(fltMovY > 0)
			{
				for(int i = (int)fltMovY;i > 0;i--)
				{
					//自機側から適切かどうか判定
					if(Map.MapChk(RecAtari,new Vector2(Position.X,Position.Y+i)))
					{
						Position += new Vector2(0,i);
						break;
					}
				}
			}
			else if(fltMovY < 0)
			{
				for(int i = (int)fltMovY;i < 0;i++)
				{
					//自機側から適切かどうか判定
					if(Map.MapChk(RecAtari,new Vector2(Position.X,Position.Y+i)))
					{
						Position += new Vector2(0,i);
						break;
					}
				}
			}
		}
	}

}
