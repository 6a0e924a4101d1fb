using System.Collections.Generic;
using Xunit;

namespace TowerAndShooting2.Tests
{
	public class EnemyAITests
	{
		[Fact]
		public void FortyFiveDegreePatternRunsBothMoves()
		{
			// The blobs pick it on an emptied queue and run it until the queue is clear again.
			var ai = new EnemyAICore(15);
			ai.EnemyAIRightLeft45_00();
			var moves = new List<EnemyAICore.OperationTypeMov>();
			while (!ai.IsClear())
			{
				moves.Add(ai.SctEnemyAI[0].OpeMov);
				ai.EnemyAIShift();
			}
			Assert.Contains(EnemyAICore.OperationTypeMov.PlayerLeft45, moves);
			Assert.Contains(EnemyAICore.OperationTypeMov.PlayerRight45, moves);
		}
	}
}
