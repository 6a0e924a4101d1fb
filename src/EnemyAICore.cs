/*
 * Keeps a queue of scripted enemy steps, each pairing a movement kind, an attack kind and a repeat
 * count, in the array SctEnemyAI, whose slot 0 is the step in force. The constructor sizes the
 * queue and EnemyAICoreInit blanks every slot. A pattern method then writes its steps from slot 0
 * upward and overwrites only the slots it names, so any later slots keep what they already held.
 * EnemyAIShift is the tick: it counts down the head's pintLoopCount and, once that is zero, slides
 * every later slot down one place. IsClear reports when the head has become a blank step, which is
 * when another pattern can be written without cutting one short.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// Instances hold no state besides SctEnemyAI. Nothing in this class reads positions, angles or
	/// input; it only records which OperationTypeMov and OperationTypeAttack values are current,
	/// for other code that reads the public array to act on.
	/// </summary>
	public class EnemyAICore
	{
		/// <summary>
		/// Step queue, in order: index 0 is the active step and each higher index is the step after
		/// it. The length is fixed by the constructor argument. Pattern methods write up to index
		/// 13 (EnemyAIRenda02), so with a shorter array that call throws IndexOutOfRangeException;
		/// smaller patterns need fewer slots, e.g. EnemyAIHitAndAwai writes slots 0 to 4 and so
		/// needs a length of 5.
		/// </summary>
		public EnemyAICore.structEnemyAI[] SctEnemyAI;
		
		//XpYp	右上
		//XpYm	右下
		//XmYp	左上
		//XmYm	左下
		public enum OperationTypeMov
		{
			/// <summary>
			/// None in both OpeMov and OpeAttack, with a count of zero or less, is the blank step
			/// IsClear looks for, and every slot holds it after EnemyAICoreInit. Being the first
			/// member, None is also the enum's default zero value.
			/// </summary>
			None,
			/// <summary>
			/// NotMov differs from None because a NotMov step never satisfies IsClear, even with
			/// its count used up. Pattern methods therefore use it for wait steps that must hold
			/// the head of the queue.
			/// </summary>
			NotMov,
			/// <summary>
			/// Xp, Xm, Yp and Ym are set by the single-slot EnemyAIMov methods below, each of which
			/// replaces only the head step.
			/// </summary>
			Xp,//右移動
			Xm,//左移動
			Yp,//前進
			Ym,//後退
			
			XpYp,//右前進
			XpYm,//右後退
			XmYp,//左前進
			XmYm,//左後退
			
			/// <summary>
			/// PlayerNiTikaduku and PlayerKaraTounoku open or close many of the multi-step
			/// patterns; every Renda pattern starts with one step of each, at count 1.
			/// </summary>
			PlayerNiTikaduku,//プレイヤーに近づく
			PlayerKaraTounoku,//プレイヤーから遠のく
			PlayerRight,//プレイヤーの位置から右側に移動
			PlayerLeft,//プレイヤーの位置から左側に移動
			
			PlayerRight45,//プレイヤーの位置から右側にXY共に動かす
			PlayerLeft45,//プレイヤーの位置から左側にXY共に動かす
			
			/// <summary>
			/// In this file playerR always comes with a count of 0, which makes it a single-call
			/// step. In the Renda and Tokusin patterns it sits just before a wait that leads into a
			/// shot or a Tyokusin run.
			/// </summary>
			playerR,//プレイヤーの角度+90
			/// <summary>
			/// Tyokusin steps appear in the Tokusin patterns (counts 50 to 90) and the Seiton
			/// patterns (counts 5 and 15). Each one comes after a single-call playerR or EnemyR
			/// step, with a short NotMov step in between.
			/// </summary>
			Tyokusin,//弾の向いている方向に進む
			/// <summary>
			/// Set only by EnemyAISeiton00 and EnemyAISeiton01, each time with a count of 0.
			/// </summary>
			EnemyR,//敵の角度+180
		};
		
		/// <summary>
		/// Attack kinds are only stored here; the numbered values mean something solely to the code
		/// that reads OpeAttack. Most attack steps use count 0, so they stay at the head for one
		/// call. EnemyAIAlienRobotPlayerRight, EnemyAIAlienRobotPlayerLeft and EnemyAIAlien00Renda
		/// instead keep an attack value at the head for 10 to 70 counts.
		/// </summary>
		public enum OperationTypeAttack
		{
			None,
			Attack00,
			Attack01,
			Attack02,
			Attack03,
		};
		
		/// <summary>
		/// One queued step. Because it is a struct, the assignment in EnemyAIShift copies whole
		/// values between slots, and writing SctEnemyAI[i].field through the array changes the
		/// stored step in place rather than a copy.
		/// </summary>
		public struct structEnemyAI
		{
			/// <summary>
			/// A step that reaches the head with count n is removed by the (n+1)th EnemyAIShift
			/// call after that: n calls each subtract one, and the next call sees zero and shifts.
			/// So 0 gives a step replaced on the very next call, and 60 lasts 61 calls. The value
			/// is consumed in place and is never restored. Zero or negative values are not
			/// decremented at all.
			/// </summary>
			public int		pintLoopCount;			//処理を行う回数
			public OperationTypeMov	OpeMov;			//移動
			public OperationTypeAttack	OpeAttack;	//攻撃
		};
		
		
		/// <summary>
		/// intSctEnemyAIMax becomes the permanent queue length. A negative value throws when the
		/// array is allocated. A length of 0 is accepted here, but then every method that touches
		/// SctEnemyAI[0] throws IndexOutOfRangeException.
		/// </summary>
		public EnemyAICore(int intSctEnemyAIMax)
		{
			this.SctEnemyAI = new structEnemyAI[intSctEnemyAIMax];
			this.EnemyAICoreInit();
		}
		
		/// <summary>
		/// Resets every slot, not just those the last pattern used. It is therefore the way to drop
		/// a pattern part-way through and also clear any leftover steps behind it; afterwards
		/// IsClear returns true.
		/// </summary>
		public void EnemyAICoreInit()
		{
			for(int i = 0; i < this.SctEnemyAI.Length; i++)
			{
				this.SctEnemyAI[i].pintLoopCount = 0;
				this.SctEnemyAI[i].OpeMov = OperationTypeMov.None;
				this.SctEnemyAI[i].OpeAttack = OperationTypeAttack.None;
			}
		}
		
		/* Npcの動き */
		public void EnemyAIShift()
		{
			// While the head still has count left, only that count changes and no slot moves, so
			// the same step stays in force. Trace with EnemyAIHitAndAwai written over blank slots:
			// the first 60 calls take slot 0 from 60 to 0, and the 61st shifts the NotMov/22 step
			// up. After 61+23+1+23+36 = 144 calls, the head is the blank step from slot 5 and
			// IsClear turns true.
			if(this.SctEnemyAI[0].pintLoopCount > 0)
			{
				//同じAIを繰り返す
				this.SctEnemyAI[0].pintLoopCount--;
				return;
			}
			else
			{
				// Copies each slot from its successor in ascending order, so every step moves one
				// place toward the head and the old head is dropped. The final slot is not reset:
				// after the loop its value also sits in the slot before it, so the queue drains to
				// blanks only when that last slot is blank. The new head's count is not touched on
				// this call and starts counting down on the next. With a length of 1 the loop
				// never runs and the head stays as it is.
				for(int i = 0; i < this.SctEnemyAI.Length - 1; i++)
				{
					this.SctEnemyAI[i] = this.SctEnemyAI[i + 1];
				}
			}
		}
		
		/* AIが空か */
		public bool IsClear()
		{
			// Only the head is checked. A blank head reports true even if non-blank steps sit
			// behind it. Straight after any pattern method this returns false, because each one
			// puts a non-blank step in slot 0. A NotMov step, or an attack step with count 0, is
			// not clear even though its count is spent.
			if(this.SctEnemyAI[0].pintLoopCount <= 0 && this.SctEnemyAI[0].OpeAttack == OperationTypeAttack.None && this.SctEnemyAI[0].OpeMov == OperationTypeMov.None)
			{
				return true;
			}
			return false;
		}
		
		//敵AI00 停止
		public void EnemyAINotMov()
		{
			// Writes only the head, so any steps already queued in slots 1 and above stay after
			// it. A count of 47 keeps this wait at the head for 48 EnemyAIShift calls.
			this.SctEnemyAI[0].pintLoopCount = 47;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
		}
		
		/// <summary>
		/// Same single-slot NotMov step as EnemyAINotMov, but with 15 it ends on the 16th
		/// EnemyAIShift call.
		/// </summary>
		public void EnemyAINotMov00()
		{
			this.SctEnemyAI[0].pintLoopCount = 15;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI01 右移動
		public void EnemyAIMovXp00()
		{
			// The twelve EnemyAIMov methods from here down to EnemyAIMovYm02 each replace only the
			// head and differ only in direction and count. The 00 set uses 3 (4 calls), the 01 set
			// uses 1500 (1501 calls) and the 02 set uses 70 (71 calls). Steps queued behind the
			// head are kept.
			this.SctEnemyAI[0].pintLoopCount = 3;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Xp;
		}
		
		//敵AI02 左移動
		public void EnemyAIMovXm00()
		{
			this.SctEnemyAI[0].pintLoopCount = 3;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Xm;
		}
		
		//敵AI03 前移動
		public void EnemyAIMovYp00()
		{
			this.SctEnemyAI[0].pintLoopCount = 3;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Yp;
		}
		
		//敵AI04 後ろ移動
		public void EnemyAIMovYm00()
		{
			this.SctEnemyAI[0].pintLoopCount = 3;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Ym;
		}
		
		//敵AI05 右移動
		public void EnemyAIMovXp01()
		{
			// 1500 is by far the largest count in this file. The step holds the head for 1501
			// shifts, and IsClear stays false that long unless EnemyAICoreInit or another pattern
			// overwrites slot 0.
			this.SctEnemyAI[0].pintLoopCount = 1500;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Xp;
		}
		
		//敵AI06 左移動
		public void EnemyAIMovXm01()
		{
			this.SctEnemyAI[0].pintLoopCount = 1500;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Xm;
		}
		
		//敵AI07 前移動
		public void EnemyAIMovYp01()
		{
			this.SctEnemyAI[0].pintLoopCount = 1500;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Yp;
		}
		
		//敵AI08 後ろ移動
		public void EnemyAIMovYm01()
		{
			this.SctEnemyAI[0].pintLoopCount = 1500;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Ym;
		}
		
		//敵AI09 右移動
		public void EnemyAIMovXp02()
		{
			this.SctEnemyAI[0].pintLoopCount = 70;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Xp;
		}
		
		//敵AI10 左移動
		public void EnemyAIMovXm02()
		{
			this.SctEnemyAI[0].pintLoopCount = 70;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Xm;
		}
		
		//敵AI11 前移動
		public void EnemyAIMovYp02()
		{
			this.SctEnemyAI[0].pintLoopCount = 70;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Yp;
		}
		
		//敵AI12 後ろ移動
		public void EnemyAIMovYm02()
		{
			this.SctEnemyAI[0].pintLoopCount = 70;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.Ym;
		}
		
		//敵AI13 ヒットバックあとログーン002
		public void EnemyAIHitAndAwai()
		{
			// Five steps: PlayerNiTikaduku, a NotMov wait, one Attack00 call, another wait, then
			// PlayerKaraTounoku. The shot has count 0, so it is at the head for one call, between
			// two 23-call waits.
			this.SctEnemyAI[0].pintLoopCount = 60;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			// OpeMov None here means this step carries no movement value. It still does not read
			// as clear, because OpeAttack is set.
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.None;
			
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 35;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.PlayerKaraTounoku;
		}
		
		
		/// <summary>
		/// Same shape as EnemyAIHitAndAwai with a second Attack00 shot and wait inserted, giving
		/// seven steps in slots 0 to 6. It runs 51+28+1+28+1+28+31 = 168 EnemyAIShift calls before
		/// slot 7 becomes the head.
		/// </summary>
		public void EnemyAIHitAndAwai00()
		{
			this.SctEnemyAI[0].pintLoopCount = 50;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[1].pintLoopCount = 27;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.None;
			
			this.SctEnemyAI[3].pintLoopCount = 27;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.None;
			
			this.SctEnemyAI[5].pintLoopCount = 27;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[6].pintLoopCount = 30;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.PlayerKaraTounoku;
		}
		
		/// <summary>
		/// Five-step form of EnemyAIHitAndAwai with shorter counts, draining in 36+26+1+26+16 = 105
		/// calls.
		/// </summary>
		public void EnemyAIHitAndAwai01()
		{
			this.SctEnemyAI[0].pintLoopCount = 35;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[1].pintLoopCount = 25;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.None;
			
			this.SctEnemyAI[3].pintLoopCount = 25;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 15;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.PlayerKaraTounoku;
		}
		
		//敵AI14
		public void EnemyAITikaduku()
		{
			// Two identical approach-and-wait pairs with no attack. It fills slots 0 to 3 and
			// drains in 26+18+26+18 = 88 calls.
			this.SctEnemyAI[0].pintLoopCount = 25;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[1].pintLoopCount = 17;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 25;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[3].pintLoopCount = 17;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI15
		public void EnemyAIAlienRobotTikaduku()
		{
			// Same four-slot layout as EnemyAITikaduku, but the approach counts are 12 then 8, so
			// it drains in 13+18+9+18 = 58 calls.
			this.SctEnemyAI[0].pintLoopCount = 12;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[1].pintLoopCount = 17;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 8;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[3].pintLoopCount = 17;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
		}
		
		/// <summary>
		/// Six steps. Unlike the HitAndAwai patterns, the shot in slot 2 pairs Attack00 with NotMov
		/// rather than None. Total run: 26+13+1+13+21+13 = 87 calls.
		/// </summary>
		public void EnemyAITikaduku00()
		{
			this.SctEnemyAI[0].pintLoopCount = 25;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[1].pintLoopCount = 12;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 12;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 20;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[5].pintLoopCount = 12;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
		}
		
		/// <summary>
		/// Four steps with no attack, two approaches and two waits, draining in 16+13+11+11 = 51
		/// calls.
		/// </summary>
		public void EnemyAITikaduku01()
		{
			this.SctEnemyAI[0].pintLoopCount = 15;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[1].pintLoopCount = 12;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 10;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[3].pintLoopCount = 10;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI16
		public void EnemyAITounoku()
		{
			// Two steps in slots 0 and 1, a retreat then a wait, lasting 21+11 = 32 calls.
			this.SctEnemyAI[0].pintLoopCount = 20;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerKaraTounoku;
			
			this.SctEnemyAI[1].pintLoopCount = 10;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI17 プレイヤーの目線の右側へ
		public void EnemyAIPlayerRight()
		{
			// Four steps: a 61-call PlayerRight move, then a single Attack00 call between two
			// 23-call waits.
			this.SctEnemyAI[0].pintLoopCount = 60;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
		}
		
		/// <summary>
		/// Eight steps that fire Attack00 three times. Slots 2, 4 and 6 are the shots, and slots 3
		/// and 5 are the 11-call waits between them. The queue must hold at least 8 slots.
		/// </summary>
		public void EnemyAIPlayerRight02()
		{
			this.SctEnemyAI[0].pintLoopCount = 25;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[1].pintLoopCount = 15;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 10;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 10;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[6].pintLoopCount = 0;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[7].pintLoopCount = 15;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.NotMov;
		}
		
		/// <summary>
		/// The first two steps of EnemyAIPlayerRight, without the shot and the trailing wait.
		/// </summary>
		public void EnemyAIPlayerRight03()
		{
			this.SctEnemyAI[0].pintLoopCount = 60;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI18 立ち止まって真っ直ぐ弾を撃つ
		public void EnemyAIAlienRobotWait()
		{
			// The first step is a 61-call PlayerRight move. It is followed by three single-call
			// Attack03 steps, each followed by a 71-call NotMov wait, in slots 1 to 6.
			this.SctEnemyAI[0].pintLoopCount = 60;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.Attack03;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 70;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 0;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.Attack03;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 70;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 0;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.Attack03;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[6].pintLoopCount = 70;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI19 走りながら撃つ
		public void EnemyAIAlienRobotPlayerRight()
		{
			// Here attack values stay at the head for long counts. Slot 2 keeps Attack00 for 46
			// calls while NotMov, and slot 3 keeps Attack01 for 61 calls while moving PlayerRight.
			// After that come a single-call Attack03, a wait and a 51-call PlayerKaraTounoku step.
			this.SctEnemyAI[0].pintLoopCount = 80;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 45;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 60;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.Attack01;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack03;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 22;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[6].pintLoopCount = 50;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.PlayerKaraTounoku;
		}
		
		//敵AI20 走りながら撃つ
		public void EnemyAIAlienRobotPlayerLeft()
		{
			// The opening move is PlayerRight, as in EnemyAIAlienRobotPlayerRight. PlayerLeft
			// appears only at slot 3, combined with Attack01 for 71 calls. There are nine steps,
			// so slot 8 must exist.
			this.SctEnemyAI[0].pintLoopCount = 60;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 45;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 70;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.Attack01;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.PlayerLeft;
			
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack03;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 45;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[6].pintLoopCount = 0;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.Attack03;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[7].pintLoopCount = 22;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[8].pintLoopCount = 55;
			this.SctEnemyAI[8].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[8].OpeMov = OperationTypeMov.PlayerKaraTounoku;
		}
		
		//敵AI21 プレイヤーの左にいく
		public void EnemyAIPlayerAlienLeft()
		{
			// The same two steps as EnemyAIPlayerRight03, with PlayerLeft in place of PlayerRight.
			this.SctEnemyAI[0].pintLoopCount = 60;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerLeft;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI22 プレイヤーの左側へ
		public void EnemyAIPlayerLeft()
		{
			// Mirror of EnemyAIPlayerRight: identical counts and shot, with PlayerLeft instead of
			// PlayerRight.
			this.SctEnemyAI[0].pintLoopCount = 60;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerLeft;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI23 プレイヤーの左側へ短め
		public void EnemyAIPlayerLeft00()
		{
			// EnemyAIPlayerLeft with the opening move cut from 60 to 15, so that step lasts 16
			// calls.
			this.SctEnemyAI[0].pintLoopCount = 15;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerLeft;
			
			this.SctEnemyAI[1].pintLoopCount = 22;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI24 プレイヤーの左側へ短め
		public void EnemyAIPlayerLeft01()
		{
			// Moves PlayerLeft then PlayerRight for 16 calls each, waits, and fires one Attack00
			// call. It ends with 21 calls of PlayerNiTikaduku and 11 of PlayerKaraTounoku, six
			// steps in all.
			this.SctEnemyAI[0].pintLoopCount = 15;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerLeft;
			
			this.SctEnemyAI[1].pintLoopCount = 15;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.PlayerRight;
			
			this.SctEnemyAI[2].pintLoopCount = 15;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 0;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 20;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			this.SctEnemyAI[5].pintLoopCount = 10;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.PlayerKaraTounoku;
		}
		
		//敵AI25 プレイヤーの左側へ
		public void EnemyAIPlayerLeft02()
		{
			// Three single-call shots in slots 2, 4 and 6, separated by 11-call waits. The last
			// shot is Attack01 rather than Attack00.
			this.SctEnemyAI[0].pintLoopCount = 40;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerLeft;
			
			this.SctEnemyAI[1].pintLoopCount = 15;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 10;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 10;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[6].pintLoopCount = 0;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.Attack01;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[7].pintLoopCount = 15;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI26 プレイヤーの左側へ
		public void EnemyAIPlayerLeft03()
		{
			// Like EnemyAIPlayerLeft02, but with two shots, Attack01 in slot 2 and Attack02 in
			// slot 4, and six steps in all.
			this.SctEnemyAI[0].pintLoopCount = 40;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerLeft;
			
			this.SctEnemyAI[1].pintLoopCount = 15;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack01;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 10;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack02;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 10;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI27 3発出して止まる
		public void EnemyAIAlien00Renda()
		{
			// Slots 1 to 3 chain Attack00 (11 calls), Attack01 (21 calls) and Attack02 (one call)
			// with no wait step between them. The attack value at the head therefore changes
			// directly from one to the next.
			this.SctEnemyAI[0].pintLoopCount = 30;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 10;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[2].pintLoopCount = 20;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.Attack01;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 0;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.Attack02;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[4].pintLoopCount = 30;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI28
		public void EnemyAIRenda00()
		{
			//敵から離れる
			this.SctEnemyAI[0].pintLoopCount = 1;
			// Every Renda pattern starts the same way: a PlayerKaraTounoku step and a
			// PlayerNiTikaduku step with count 1 each (two calls apiece), then a single-call
			// playerR step. Only the waits and the number of Attack00 calls after that differ.
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerKaraTounoku;
			
			//プレイヤーに近づく
			this.SctEnemyAI[1].pintLoopCount = 1;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			//向きをを変えてリロード
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[3].pintLoopCount = 7;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[4].pintLoopCount = 0;
			// The first of three Attack00 calls with 8-call waits between them. A 31-call wait in
			// slot 9 ends the ten-step pattern.
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[5].pintLoopCount = 7;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[6].pintLoopCount = 0;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[7].pintLoopCount = 7;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[8].pintLoopCount = 0;
			this.SctEnemyAI[8].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[8].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[9].pintLoopCount = 30;
			this.SctEnemyAI[9].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[9].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI29
		public void EnemyAIRenda01()
		{
			//敵から離れる
			this.SctEnemyAI[0].pintLoopCount = 1;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerKaraTounoku;
			
			//プレイヤーに近づく
			this.SctEnemyAI[1].pintLoopCount = 1;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			//向きをを変えてリロード
			this.SctEnemyAI[2].pintLoopCount = 0;
			// Two shots follow this, each after a 23-call wait, and a 46-call wait ends the
			// eight-step pattern.
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[5].pintLoopCount = 22;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[6].pintLoopCount = 0;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[7].pintLoopCount = 45;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI30
		public void EnemyAIRenda02()
		{
			//敵から離れる
			this.SctEnemyAI[0].pintLoopCount = 1;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerKaraTounoku;
			
			//プレイヤーに近づく
			this.SctEnemyAI[1].pintLoopCount = 1;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			//向きをを変えてリロード
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			// The longest pattern here: five Attack00 calls, each preceded by a 6-call wait, then
			// a 23-call wait, filling slots 0 to 13. The whole run takes 2+2+1+35+23 = 63 calls,
			// and a queue shorter than 14 throws on the write to slot 13.
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[3].pintLoopCount = 5;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[5].pintLoopCount = 5;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[6].pintLoopCount = 0;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[7].pintLoopCount = 5;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[8].pintLoopCount = 0;
			this.SctEnemyAI[8].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[8].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[9].pintLoopCount = 5;
			this.SctEnemyAI[9].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[9].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[10].pintLoopCount = 0;
			this.SctEnemyAI[10].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[10].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[11].pintLoopCount = 5;
			this.SctEnemyAI[11].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[11].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[12].pintLoopCount = 0;
			this.SctEnemyAI[12].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[12].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[13].pintLoopCount = 22;
			this.SctEnemyAI[13].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[13].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI31
		public void EnemyAIRenda03()
		{
			//敵から離れる
			this.SctEnemyAI[0].pintLoopCount = 1;
			// A single shot after a 23-call wait, then a 36-call wait, six steps in all.
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerKaraTounoku;
			
			//プレイヤーに近づく
			this.SctEnemyAI[1].pintLoopCount = 1;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			//向きをを変えてリロード
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[5].pintLoopCount = 35;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI32 撃ちながら下がる
		public void EnemyAIRenda04()
		{
			//敵から離れる
			this.SctEnemyAI[0].pintLoopCount = 1;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerKaraTounoku;
			
			//プレイヤーに近づく
			this.SctEnemyAI[1].pintLoopCount = 1;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			//向きをを変えてリロード
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.None;
			
			// A second single-call playerR step sits at the head between the two shots, so playerR
			// comes up again before the second Attack00.
			this.SctEnemyAI[5].pintLoopCount = 0;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[6].pintLoopCount = 22;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[7].pintLoopCount = 0;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[8].pintLoopCount = 35;
			this.SctEnemyAI[8].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[8].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI33 5回撃って下
		public void EnemyAIRenda05()
		{
			//敵から離れる
			this.SctEnemyAI[0].pintLoopCount = 1;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.PlayerKaraTounoku;
			
			//プレイヤーに近づく
			this.SctEnemyAI[1].pintLoopCount = 1;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.PlayerNiTikaduku;
			
			//向きをを変えてリロード
			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[3].pintLoopCount = 22;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[4].pintLoopCount = 0;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.None;
			
			// Slots 0 to 8 match EnemyAIRenda04. Slots 9 and 10 add a third Attack00 call and
			// another 36-call wait, so at least 11 slots are needed.
			this.SctEnemyAI[5].pintLoopCount = 0;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.playerR;
			
			//待ち
			this.SctEnemyAI[6].pintLoopCount = 22;
			this.SctEnemyAI[6].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[6].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[7].pintLoopCount = 0;
			this.SctEnemyAI[7].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[7].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[8].pintLoopCount = 35;
			this.SctEnemyAI[8].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[8].OpeMov = OperationTypeMov.NotMov;
			
			//発射
			this.SctEnemyAI[9].pintLoopCount = 0;
			this.SctEnemyAI[9].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[9].OpeMov = OperationTypeMov.None;
			
			//待ち
			this.SctEnemyAI[10].pintLoopCount = 35;
			this.SctEnemyAI[10].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[10].OpeMov = OperationTypeMov.NotMov;
		}

		//敵AI34 弾丸ハート
		public void EnemyAIDangan00()
		{
			// Wait, Attack00 call, wait, Attack01 call, then a 31-call wait. Every step is NotMov
			// or None, so the enemy gets no movement step.
			this.SctEnemyAI[0].pintLoopCount = 22;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.Attack00;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.None;
			
			this.SctEnemyAI[2].pintLoopCount = 22;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 0;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.Attack01;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.None;
			
			this.SctEnemyAI[4].pintLoopCount = 30;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI35 弾丸ハート
		public void EnemyAIDangan01()
		{
			// Writes only a 16-call NotMov wait at the head; later slots are left as they are.
			this.SctEnemyAI[0].pintLoopCount = 15;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI36 撃って真っ直ぐ
		public void EnemyAITokusin00()
		{
			// Five steps: a 6-call wait, a single-call playerR, a 3-call wait, Tyokusin for 51
			// calls, then an 8-call wait.
			this.SctEnemyAI[0].pintLoopCount = 5;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.playerR;
			
			this.SctEnemyAI[2].pintLoopCount = 2;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 50;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.Tyokusin;
			
			this.SctEnemyAI[4].pintLoopCount = 7;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI37 撃って真っ直ぐ
		public void EnemyAITokusin01()
		{
			// Identical to EnemyAITokusin00, except the Tyokusin step lasts 61 calls.
			this.SctEnemyAI[0].pintLoopCount = 5;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.playerR;
			
			this.SctEnemyAI[2].pintLoopCount = 2;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 60;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.Tyokusin;
			
			this.SctEnemyAI[4].pintLoopCount = 7;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI38 撃って真っ直ぐ
		public void EnemyAITokusin02()
		{
			// A longer opening wait, a 91-call Tyokusin step and an 11-call wait, plus a sixth
			// step moving PlayerLeft for 21 calls. EnemyAITokusin03 differs only in that last
			// count, which is 25 there.
			this.SctEnemyAI[0].pintLoopCount = 7;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.playerR;
			
			this.SctEnemyAI[2].pintLoopCount = 2;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 90;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.Tyokusin;
			
			this.SctEnemyAI[4].pintLoopCount = 10;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 20;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.PlayerLeft;
		}
		
		//敵AI39 撃って真っ直ぐ
		public void EnemyAITokusin03()
		{
			this.SctEnemyAI[0].pintLoopCount = 7;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.playerR;
			
			this.SctEnemyAI[2].pintLoopCount = 2;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 90;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.Tyokusin;
			
			this.SctEnemyAI[4].pintLoopCount = 10;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 25;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.PlayerLeft;
		}
		
		//敵AI40  +45
		public void EnemyAIRightLeft45_00()
		{
			// Slots 0 to 2 are waits of 6, 1 and 6 calls; slot 1 is a zero-count NotMov step. Then
			// come PlayerLeft45 and PlayerRight45 for 61 calls each, with a 6-call wait between
			// them.
			this.SctEnemyAI[0].pintLoopCount = 5;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;

			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.NotMov;

			this.SctEnemyAI[2].pintLoopCount = 5;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 60;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.PlayerLeft45;
			
			this.SctEnemyAI[4].pintLoopCount = 5;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[5].pintLoopCount = 60;
			this.SctEnemyAI[5].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[5].OpeMov = OperationTypeMov.PlayerRight45;
		}
		
		//敵AI41
		public void EnemyAISeiton00()
		{
			// A 6-call wait, one call of EnemyR, one call of NotMov, then Tyokusin for 6 calls and
			// a 6-call wait. The zero-count NotMov step leaves exactly one call between EnemyR and
			// Tyokusin.
			this.SctEnemyAI[0].pintLoopCount = 5;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.EnemyR;

			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 5;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.Tyokusin;
			

			this.SctEnemyAI[4].pintLoopCount = 5;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
		}
		
		//敵AI42
		public void EnemyAISeiton01()
		{
			// Same as EnemyAISeiton00, except the Tyokusin step lasts 16 calls.
			this.SctEnemyAI[0].pintLoopCount = 5;
			this.SctEnemyAI[0].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[0].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[1].pintLoopCount = 0;
			this.SctEnemyAI[1].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[1].OpeMov = OperationTypeMov.EnemyR;

			this.SctEnemyAI[2].pintLoopCount = 0;
			this.SctEnemyAI[2].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[2].OpeMov = OperationTypeMov.NotMov;
			
			this.SctEnemyAI[3].pintLoopCount = 15;
			this.SctEnemyAI[3].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[3].OpeMov = OperationTypeMov.Tyokusin;
			
			this.SctEnemyAI[4].pintLoopCount = 5;
			this.SctEnemyAI[4].OpeAttack = OperationTypeAttack.None;
			this.SctEnemyAI[4].OpeMov = OperationTypeMov.NotMov;
		}
		
	};
}
