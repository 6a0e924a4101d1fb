namespace TowerAndShooting2
{
	/// <summary>
	/// Values of the terrain cells in Map.pbytMap. Road and Videapace are open floor; Kabe is
	/// solid. The value is also the column of the cell's tile in the top row of block02.png.
	/// </summary>
	public enum LevelBackChip : byte
	{
		Road = 1,
		Videapace = 2,
		Kabe = 7,
	}
}
