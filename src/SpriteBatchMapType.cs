/*
 * Enum of sprite batch kinds for map tiles, dropped items and map devices.
 */
namespace TowerAndShooting2
{	using System;

	public enum SpriteBatchMapType
	{
		Map,
		DropItem,
		DropShotItem,
		MapDevice,
	}
}
