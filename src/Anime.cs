/*
 * Converts one animation-name string into another so a character keeps its facing direction while
 * it switches between Walk, Idle, Attack and Damage clips. Every method is static and stateless:
 * callers pass in the current name and store the one returned. IdleAnime, MovAnime and AttackAnime
 * compare against literal names, while DamageAnime finds the direction through the four
 * IS-direction tests. Any name a method does not recognise comes back unchanged.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public class Anime
	{
		public  Anime ()
		{
		}




		//Idleアニメーションに変更する
		public static string IdleAnime (string aCurrentAnimation)
		{
			// Only the four Walk names change here; Idle, Attack and Damage names reach the last
			// branch and come back as they are.
			if (aCurrentAnimation == "RightWalk") {
				return "RightIdle";
			} else if (aCurrentAnimation == "LeftWalk") {
				return "LeftIdle";
			} else if (aCurrentAnimation == "DownWalk") {
				return "DownIdle";
			} else if (aCurrentAnimation == "UpWalk") {
				return "UpIdle";
			} else {
				return aCurrentAnimation;
			}
		}

		//Walkアニメーションに変更する
		public static string MovAnime (string aCurrentAnimation, float afltMovX, float afltMovY)
		{
			// Movement is truncated to int before the tests, so -0.9 counts as 0. A movX of -3.7
			// with a movY of 0.2 becomes -3 and 0 and selects RightWalk, while a movX of -0.9
			// alone changes nothing. The horizontal names need Y to be exactly 0.
			if ((int)afltMovX < 0 && (int)afltMovY == 0 && aCurrentAnimation != "RightWalk") {
				return "RightWalk";
			} else if ((int)afltMovX > 0 && (int)afltMovY == 0 && aCurrentAnimation != "LeftWalk") {
				return "LeftWalk";
			} else if ((int)afltMovY < 0 && aCurrentAnimation != "DownWalk") {
				// The vertical tests ignore X, so diagonal movement picks DownWalk or UpWalk.
				return "DownWalk";
			} else if ((int)afltMovY > 0 && aCurrentAnimation != "UpWalk") {
				return "UpWalk";
			} else {
				return aCurrentAnimation;
			}
		}

		//Attackアニメーションに変更する
		public static string AttackAnime (string aCurrentAnimation)
		{
			// Walk, Idle and Attack names all map to the same Attack name, so repeated calls keep
			// returning it; Damage names are left unchanged.
			if (aCurrentAnimation == "RightWalk" || aCurrentAnimation == "RightIdle" || aCurrentAnimation == "RightAttack") {
				return "RightAttack";
			} else if (aCurrentAnimation == "LeftWalk" || aCurrentAnimation == "LeftIdle" || aCurrentAnimation == "LeftAttack") {
				return "LeftAttack";
			} else if (aCurrentAnimation == "DownWalk" || aCurrentAnimation == "DownIdle" || aCurrentAnimation == "DownAttack") {
				return "DownAttack";
			} else if (aCurrentAnimation == "UpWalk" || aCurrentAnimation == "UpIdle" || aCurrentAnimation == "UpAttack") {
				return "UpAttack";
			} else {
				return aCurrentAnimation;
			}
		}

		//Damageアニメーションに変更する
		public static string DamageAnime (string aCurrentAnimation)
		{
			// The four direction sets share no name, so at most one test can match.
			if (ISRight (aCurrentAnimation) == true) {
				return "RightDamage";
			} else if (ISLeft (aCurrentAnimation) == true) {
				return "LeftDamage";
			} else if (ISDown (aCurrentAnimation) == true) {
				return "DownDamage";
			} else if (ISUp (aCurrentAnimation) == true) {
				return "UpDamage";
			} else {
				return aCurrentAnimation;
			}
		}

		//Damage状態？
		public static bool ISDamage (string aCurrentAnimation)
		{
			// Also accepts the plain "Damage" name, which DamageAnime returns unchanged because it
			// has no direction.
			if (aCurrentAnimation == "UpDamage" || aCurrentAnimation == "DownDamage" || aCurrentAnimation == "LeftDamage" || aCurrentAnimation == "RightDamage" || aCurrentAnimation == "Damage") {
				return true;
			} else {
				return false;
			}
		}

		public static bool ISDown (string aCurrentAnimation)
		{
			if (aCurrentAnimation == "DownWalk" || aCurrentAnimation == "DownIdle" || aCurrentAnimation == "DownAttack" || aCurrentAnimation == "DownDamage") {
				return true;
			} else {
				return false;
			}
		}

		public static bool ISLeft (string aCurrentAnimation)
		{
			if (aCurrentAnimation == "LeftWalk" || aCurrentAnimation == "LeftIdle" || aCurrentAnimation == "LeftAttack" || aCurrentAnimation == "LeftDamage") {
				return true;
			} else {
				return false;
			}
		}

		public static bool ISUp (string aCurrentAnimation)
		{
			if (aCurrentAnimation == "UpWalk" || aCurrentAnimation == "UpIdle" || aCurrentAnimation == "UpAttack" || aCurrentAnimation == "UpDamage") {
				return true;
			} else {
				return false;
			}
		}

		public static bool ISRight (string aCurrentAnimation)
		{
			if (aCurrentAnimation == "RightWalk" || aCurrentAnimation == "RightIdle" || aCurrentAnimation == "RightAttack" || aCurrentAnimation == "RightDamage") {
				return true;
			} else {
				return false;
			}
		}
	}
}
