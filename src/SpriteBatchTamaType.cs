/*
 * Enum of sprite batch kinds for shots, bombs, explosions, minimap and item selection.
 */
namespace TowerAndShooting2
{	using System;

	public enum SpriteBatchTamaType
	{
		PlayerTama,
		EnemyTama,
		Bomb,
		EffectBakuhatu,
		MiniMap,
		SelectItem,
	}
}
