/*
 * Names the enemy sprite kinds passed to SpriteBatchEnemy.Register, such as DragonRed heads and
 * DragonRedEF segments.
 */
namespace TowerAndShooting2
{	using System;

	public enum SpriteBatchEnemyType
	{
		Ghost,
		GhostRed,
		Inosisi,
		Ameba,
		AmebaSmall,
		KillerTree,
		KillerBee,
		Karakuri00,
		Death,
		Dangan,
		Tower,
		Spider,
		SpiderRed,
		Robot,
		Alien,
		Dragon,
		DragonRed,
		DragonRedEF,
		AlienRobot,
	}
}
