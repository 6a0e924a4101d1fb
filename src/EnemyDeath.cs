/*
 * Defines an enemy whose live instances are all kept in the static EnemyDeaths list. The
 * constructor centres the entity on the given point and calls EnemyDeathAddChild, which builds the
 * sprite and its animations, sets full HP, adds the instance to the list, schedules Tick and
 * attaches it to the world. Tick runs each frame: it waits out IntWaitTime, takes damage from
 * bombs and player bullets, fires a five-shot fan, moves according to the current AI operation,
 * picks the next operation by distance to the player, and registers itself for batched drawing
 * when near the camera. EnemyDeathInit must run before any of the static helpers, because they
 * iterate EnemyDeaths directly.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace TowerAndShooting2 {
	// 敵の鈍足クラス
	public class EnemyDeath : GameEntity {

		// 定数
		const int cintHPMax = 80;

		// メンバ変数
		// 体力
		public int IntHP;

		// 敵AI
		public EnemyAICore enemyAI;

		// この鈍足を発生させた機種
		public int IntGeneratorNo;

		// この鈍足を発生させた機種へ戻るまでの時間
		public int IntWaitTime;

		//----------------------------
		// IEnumerable 関連
		// 鈍足全体
		public static LinkedList<EnemyDeath> EnemyDeaths { get; set; }

		// 鈍足の数を調べます
		public static int EnemyDeathMax(){

			// Counts by walking the list. EnemyDeaths must already exist (see EnemyDeathInit), or
			// the foreach fails on null.
			int _intMax = 0;

			foreach( EnemyDeath enemyDeath in EnemyDeaths){
				_intMax++;
			}

			return _intMax;

		}

		// 指定した機種からの鈍足の数を調べます
		public static int EnemyDeathMax(int aintGenerator){

			// Counts only instances whose IntGeneratorNo equals the argument. Generator 0 is also
			// the constructor's default.
			int _intMax = 0;

			foreach( EnemyDeath enemyDeath in EnemyDeaths){
				if( aintGenerator == enemyDeath.IntGeneratorNo){
					_intMax++;
				}
			}

			return _intMax;

		}


		// 1番近くの敵を探します（範囲制限なし）
		public static Vector2 EnemyDeath1banTikai( Vector2 vecPos){

			// 敵までの距離
			float fltKyoriMin = 1000.0f;

			// 戻り値
			Vector2 vecRet = new Vector2( 0.0f, 0.0f);

			// 存在する全enemyの中を探します
			if( EnemyDeaths == null)
				return vecRet;
			
			// Only enemies closer than 1000 are considered. If none is, or the list is empty,
			// (0,0) is returned, so callers cannot tell "none found" apart from an enemy at the
			// origin.
			foreach( EnemyDeath enemyDeath in EnemyDeaths){
				
				float fltKyori = enemyDeath.EnemyDeathKyori(vecPos);
				if( fltKyori < fltKyoriMin){
					fltKyoriMin = fltKyori;
					// Returns Position, which is the sprite's corner offset by -fltAtariR and not
					// the centre. Distances are also measured from that corner.
					vecRet = enemyDeath.Position;
				}
				
			}

			return vecRet;

		}

		//--------------------
		// 描画関連
		public SpriteTile Sprite { get; set; }

		// 描画に必要な情報です
		public Dictionary<string, Support.AnimationAction> AnimationTable {get; set;}
		public string CurrentAnimation {get; set;}

		// 画像の半径
		public float fltAtariR = 24.0f;
		//--------------------
		// 当たり判定関連
		public Rectangle RecAtari = new Rectangle( 0.0f + 4.0f, 0.0f - 4.0f, 48.0f + 8.0f, 48.0f + 4.0f);

		// 鈍足との距離を返します
		public float EnemyDeathKyori( Vector2 vecEntity){

			// Straight-line distance from Position (the corner, not the centre). For example,
			// Position (3,4) and vecEntity (0,0) give 5.
			Vector2 _vecHosei = new Vector2( Position.X - vecEntity.X, Position.Y - vecEntity.Y);

			return FMath.Sqrt(_vecHosei.X*_vecHosei.X + _vecHosei.Y*_vecHosei.Y);

		}

		// 初期化
		public static void EnemyDeathInit(){

			// 存在する全EnemyDeathを消します
			if( EnemyDeaths == null){
				// The first call only creates the list. Later calls empty it.
				EnemyDeaths = new LinkedList<EnemyDeath>();
			}else{

				foreach( EnemyDeath enemyDeath in EnemyDeaths){
					
					// Each live instance is sent Die() first, and only then are the list entries
					// dropped.
					enemyDeath.Die();
					
					
				}

				int _intMax = EnemyDeaths.Count;
				for( int i = 0; i < _intMax; i++){
					EnemyDeaths.RemoveFirst();	
				}

				EnemyDeaths.Clear();

			}

		}

		// 描画で使うフィールドの初期化と子ノードの追加。
		public void EnemyDeathAddChild(){

			// The sheet is split 8 by 4. Each facing uses its own block of tile indices: Right
			// starts at 0, Left at 8, Down at 16 and Up at 24.
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Death04.png", 8, 4, 0);

			Dictionary<string, Support.AnimationAction> animationTable = new Dictionary<string, Support.AnimationAction>();
			animationTable.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false, 24));
			animationTable.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, (1.0f/3.0f), 0, true, 0));
			animationTable.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1, false, 24));
			animationTable.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, (2.0f/15.0f), 3, false, 24));

			animationTable.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 16));
			animationTable.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, (1.0f/3.0f), 0, true, 0));
			animationTable.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 16));
			animationTable.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, (2.0f/15.0f), 3, false, 16));

			animationTable.Add("LeftIdle", new Support.AnimationAction(Sprite, 8, 8, 0.5f, 1, false, 8));
			animationTable.Add("LeftWalk", new Support.AnimationAction(Sprite, 9, 11, (1.0f/3.0f), 0, true, 0));
			animationTable.Add("LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 0.25f, 1, false, 8));
			animationTable.Add("LeftDamage", new Support.AnimationAction(Sprite, 13, 16, (2.0f/15.0f), 3, false, 8));

			animationTable.Add("RightIdle", new Support.AnimationAction(Sprite, 0, 0, 0.5f, 1, false, 0));
			animationTable.Add("RightWalk", new Support.AnimationAction(Sprite, 1, 3, (1.0f/3.0f), 0, true, 0));
			animationTable.Add("RightAttack", new Support.AnimationAction(Sprite, 3, 6, 0.25f, 1, false, 0));
			animationTable.Add("RightDamage", new Support.AnimationAction(Sprite, 5, 8, (2.0f/15.0f), 3, false, 0));

			AnimationTable = animationTable;

			// CurrentAnimation is still null here, so SetAnimation skips stopping a previous
			// action.
			SetAnimation("DownIdle");

			// 体力
			IntHP = cintHPMax;

			// 存在リストにこのインスタンスを追加
			EnemyDeaths.AddFirst( this);

			// 更新メソッドに登録。
			Scheduler.Instance.Schedule( this, this.Tick, 0.0f, false, 0);

			// スプライトを子要素として追加
			Game.Instance.World.AddChild(this);

		}

		// コンストラクタ
		// aVecPos	: 初期位置
		// aIntGeneratorNo	：敵の生成機
		// aIntWaitTime		：敵の生成機に戻るまでの時間
		public EnemyDeath( Vector2 aVecPos, int aIntGeneratorNo = 0, int aIntWaitTime = 0) : base() {

			// 位置
			Position = new Vector2( aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);

			// 敵の生成機
			IntGeneratorNo = aIntGeneratorNo;

			// 敵の生成機に戻るまでの時間
			IntWaitTime = aIntWaitTime;

			// Position and the generator fields are set before this call, so the instance is
			// already placed when it is added to the list and the world.
			EnemyDeathAddChild();

			// The AI is created after the instance is scheduled and added to the world.
			enemyAI = new EnemyAICore(8);
		}

		// 指定したアニメーションに切り替えます。
		public void SetAnimation(string animation) {
			// The running action is stopped before the new one starts, so only one animation
			// drives the sprite at a time. Any name not in AnimationTable throws here or below.
			if (CurrentAnimation != null) {
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			}
			CurrentAnimation = animation;
			Sprite.RunAction(AnimationTable[animation]);
			AnimationTable[animation].Reset();
		}

		// 毎フレームの処理内容を記述するメソッド	
		public override void Tick( float dt) {

			// While paused, nothing moves and no damage is taken. The enemy is still registered
			// for drawing, so it stays on screen.
			if( Game.Instance.FlgPause){

				if(this.Visible == true){
				Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D _camera = (Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D)Director.Instance.CurrentScene.Camera;
	
					if( _camera.Center.X - 600.0f < this.Position.X && _camera.Center.X + 500.0f> this.Position.X
							&& _camera.Center.Y - 400.0f< this.Position.Y && _camera.Center.Y + 300.0f > this.Position.Y)
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Death, this.Position, this.Sprite.TileIndex2D, this.Sprite.FlipU);
				
				}
				
				return;

			}

			// At exactly 30 remaining, a burst of six explosions plays (two passes of sizes 5, 3
			// and 1). The timer then keeps counting down. For example, starting at 40 gives 10
			// silent ticks, the burst, then 29 more idle ticks, so 40 ticks in all before the
			// enemy acts. A start below 30 skips the burst.
			if( IntWaitTime == 30){
				IntWaitTime--;
				
				for( int i = 0; i < 2; i++){
				for( int j = 5; j > 0; j-=2){
					new EffectBakuhatu( new Vector2( Position.X + fltAtariR, Position.Y+ fltAtariR), j, false, false);
				}
				}

				return;
				
			}else if( IntWaitTime > 0){
				IntWaitTime--;
				return;
			}

			// ボムが出ていたらダメージ
			if( Game.Instance.Player.PlayerItem.IntBomb00Time > 0 && Game.Instance.Player.PlayerKyori(this.Position) < Item.IntBomb00Kyori){

					// Bomb damage is 6 on every tick the enemy stays within Item.IntBomb00Kyori
					// while the bomb timer runs.
					new EffectBakuhatu( new Vector2( Position.X + fltAtariR, Position.Y+ fltAtariR), 6, false, false);
					IntHP -= 6;

					// Death needs HP below zero, not at zero. From 80, thirteen bomb ticks leave
					// 2, and the fourteenth reaches -4.
					if( IntHP < 0){
						// Only when DropItem.DropItemHoming returns false is a DropShotItem
						// dropped instead.
						if( !DropItem.DropItemHoming( this.Position, 40, 180, 230, 380, IntGeneratorNo)){
							DropShotItem.DropItemHoming( this.Position, 100, 200, 250, 280, 303, 320);
						}

						Game.Instance.Player.LngScore += 250;

						for( int i = 0; i < 2; i++){
						for( int j = 5; j > 0; j-=2){
							new EffectBakuhatu( new Vector2( Position.X+ fltAtariR, Position.Y+ fltAtariR), j, false, false);
						}
						}
						// Die is followed by removal from EnemyDeaths so the static helpers no
						// longer see this instance. The return skips the rest of the frame.
						Die();
						EnemyDeaths.Remove(this);

						return;
					}

					// The damage animation starts unless one is already playing and its action's
					// IsDefault reports false. This keeps repeated hits from restarting it on
					// every frame.
					if( !Anime.ISDamage( this.CurrentAnimation) || AnimationTable[this.CurrentAnimation].IsDefault()){
					SetAnimation( Anime.DamageAnime( this.CurrentAnimation));
					}

				
			}
			
			// プレイヤーの弾との当たり判定
			if( PlayerTama.PlayerTamaHantei( fltAtariR, new Vector2( Position.X + fltAtariR, Position.Y + fltAtariR ))){
				// Each bullet hit costs 3. From 80, it takes 27 hits to reach -1. A bullet kill
				// scores 500 against 250 for a bomb kill.
				IntHP -= 3;
				if( IntHP < 0){

					if( !DropItem.DropItemHoming( this.Position, 55, 230, 290, 300, IntGeneratorNo)){
						DropShotItem.DropItemHoming( this.Position, 120, 250, 290, 320, 340, 360);
					}

					Game.Instance.Player.LngScore += 500;
					for( int i = 0; i < 2; i++){
					for( int j = 5; j > 0; j-=2){
						new EffectBakuhatu( new Vector2( Position.X+ fltAtariR, Position.Y+ fltAtariR), j, false, false);
					}
					}
					Die();
					EnemyDeaths.Remove(this);

					return;
				}

				if( !Anime.ISDamage( this.CurrentAnimation) || AnimationTable[this.CurrentAnimation].IsDefault()){
					SetAnimation( Anime.DamageAnime( this.CurrentAnimation));
				}
			}

			// プレイヤーへの角度
			float fltAtan = Game.Instance.Player.PlayerAtan2(this.Position);

			// 攻撃を行います
			if( enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00){

				// Five bullets at speed 5 leave from the centre (Position plus fltAtariR), aimed
				// at the player angle plus 0, ±π/8 and ±π/4. Velocity is (5 sin, 5 cos), matching
				// the Sin/Cos layout used for movement below.
				EnemyTama00.EnemyTama00s.funcEnable( new Vector2( Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2( (5.0f * FMath.Sin( 0.0f + fltAtan)), (5.0f * FMath.Cos( 0.0f + fltAtan))));
				EnemyTama00.EnemyTama00s.funcEnable( new Vector2( Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2( (5.0f * FMath.Sin( 0.0f - FMath.PI/8.0f + fltAtan)), (5.0f * FMath.Cos( 0.0f - FMath.PI/8.0f + fltAtan))));
				EnemyTama00.EnemyTama00s.funcEnable( new Vector2( Position.X + fltAtariR, Position.Y+ fltAtariR), new Vector2( (5.0f * FMath.Sin( 0.0f + FMath.PI/8.0f + fltAtan)), (5.0f * FMath.Cos( 0.0f + FMath.PI/8.0f + fltAtan))));
				EnemyTama00.EnemyTama00s.funcEnable( new Vector2( Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2( (5.0f * FMath.Sin( 0.0f - FMath.PI/4.0f + fltAtan)), (5.0f * FMath.Cos( 0.0f - FMath.PI/4.0f + fltAtan))));
				EnemyTama00.EnemyTama00s.funcEnable( new Vector2( Position.X + fltAtariR, Position.Y+ fltAtariR), new Vector2( (5.0f * FMath.Sin( 0.0f + FMath.PI/4.0f + fltAtan)), (5.0f * FMath.Cos( 0.0f + FMath.PI/4.0f + fltAtan))));

				// 攻撃した
				SetAnimation( Anime.AttackAnime( this.CurrentAnimation));
			}
			
			// 移動を行います
			if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku){

				// Moves 3.2 units per tick toward the player. The walk animation changes only when
				// the direction picks a different facing.
				Vector2 _vecMov = new Vector2( FMath.Sin( 0.0f + fltAtan) * 3.2f, FMath.Cos( 0.0f + fltAtan) * 3.2f);
				
				this.Position = new Vector2( Position.X + _vecMov.X, Position.Y + _vecMov.Y);

				string strAnime = Anime.MovAnime( CurrentAnimation, _vecMov.X, _vecMov.Y);

				if( strAnime != CurrentAnimation){
					SetAnimation( strAnime);
				}
				
			}else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku){

				// The same step is negated, so the enemy moves directly away from the player.
				Vector2 _vecMov = new Vector2( FMath.Sin( 0.0f + fltAtan) * -3.2f, FMath.Cos( 0.0f + fltAtan) * -3.2f);
				
				this.Position = new Vector2( Position.X + _vecMov.X, Position.Y + _vecMov.Y);
				
				string strAnime = Anime.MovAnime( CurrentAnimation, _vecMov.X, _vecMov.Y);

				if( strAnime != CurrentAnimation){
					SetAnimation( strAnime);
				}
				
			}else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight){

				// Steps perpendicular to the player direction (angle +π/2, negated), so the enemy
				// circles to one side.
				Vector2 _vecMov = new Vector2( FMath.Sin( 0.0f + fltAtan + FMath.PI/2.0f) * -3.2f, FMath.Cos( 0.0f + fltAtan + FMath.PI/2.0f) * -3.2f);
				
				this.Position = new Vector2( Position.X + _vecMov.X, Position.Y + _vecMov.Y);

				string strAnime = Anime.MovAnime( CurrentAnimation, _vecMov.X, _vecMov.Y);

				if( strAnime != CurrentAnimation){
					SetAnimation( strAnime);
				}
				
			}else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft){

				// Steps perpendicular the other way (angle -π/2, negated), so the enemy circles to
				// the other side.
				Vector2 _vecMov = new Vector2( FMath.Sin( 0.0f + fltAtan - FMath.PI/2.0f) * -3.2f, FMath.Cos( 0.0f + fltAtan - FMath.PI/2.0f) * -3.2f);
				
				this.Position = new Vector2( Position.X + _vecMov.X, Position.Y + _vecMov.Y);

				string strAnime = Anime.MovAnime( CurrentAnimation, _vecMov.X, _vecMov.Y);

				if( strAnime != CurrentAnimation){
					SetAnimation( strAnime);
				}
				
			}else{
				// Idleに変える
				string strAnime = Anime.IdleAnime( this.CurrentAnimation);

				// With no movement operation active, the enemy drops to the idle pose of its
				// current facing.
				if( strAnime != CurrentAnimation){
					SetAnimation( strAnime);
				}
				
			}


			// 敵の次の移動先を決定します
			if( enemyAI.IsClear()){
				// プレイヤーとの距離
				int _intKyori = (int)Game.Instance.Player.PlayerKyori(this.Position);
				// A new plan is chosen only once the AI queue is clear. Beyond 1350 the enemy
				// stays put, beyond 280 it approaches, and under 100 it backs off.
				if( _intKyori > 1350){

					enemyAI.EnemyAINotMov();

				}else if( _intKyori > 280){

					enemyAI.EnemyAITikaduku00();

				}else if( _intKyori < 100){

					enemyAI.EnemyAITounoku();

				}else if( _intKyori % 3 == 0){

					// Between 100 and 280, the distance modulo 3 picks the side. For example, 150
					// gives circling right and 151 circling left.
					enemyAI.EnemyAIPlayerRight();

				}else{

					enemyAI.EnemyAIPlayerLeft();

				}
				
			}else{

				// While a plan is still queued, the AI advances to its next entry instead of
				// choosing a new one.
				enemyAI.EnemyAIShift();
			}

			// 描画する部分を決める
			if(this.Visible == true){
			Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D _camera = (Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D)Director.Instance.CurrentScene.Camera;

				// The culling window around the camera centre is uneven: X from -600 to +500 and Y
				// from -400 to +300, tested against the corner Position.
				if( _camera.Center.X - 600.0f < this.Position.X && _camera.Center.X + 500.0f> this.Position.X
						&& _camera.Center.Y - 400.0f< this.Position.Y && _camera.Center.Y + 300.0f > this.Position.Y)
				Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Death, this.Position, this.Sprite.TileIndex2D, this.Sprite.FlipU);
			
			}

			

		}

	} // end of EnemyDeath.
}
