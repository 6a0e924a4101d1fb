/*
 * Holds plain public counters for HP, bombs and four shot kinds, each paired by name with an UpMax
 * field; nothing here enforces that pairing.
 */
namespace TowerAndShooting2
{
	public class Customize
	{
		//追加増え数
		public int IntHPUpMax;
		public byte BytBombCountUpMax;
		public int Int3Way00CountUpMax;
		public int IntHoming00CountUpMax;
		public int IntLaser00CountUpMax;
		public int IntCluster00CountUpMax;

		public int IntHPUp;
		public byte BytBombCountUp;
		public int Int3Way00CountUp;
		public int IntHoming00CountUp;
		public int IntLaser00CountUp;
		public int IntCluster00CountUp;
	}
}
