extern alias server;
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	public class HomerunScratchTests
	{
		readonly ITestOutputHelper output;
		public HomerunScratchTests(ITestOutputHelper o) { output = o; }

		[Fact]
		public void Scratch()
		{
			var t = new HomerunTests();
			var m = typeof(HomerunTests).GetMethod("ADerbyStartsWithABatterAndATicketAndGoesToThePlay");

			try { m.Invoke(t, null); } catch (Exception e) { output.WriteLine("EX " + e.InnerException); }

			var gm = Match.Instance.gameMgr;
			var b = gm.attackTeam.curBatter;
			output.WriteLine($"batter {b.playerID} obj={(b.playerObject==null)} anim={(b.animator==null)} param={(b.parameter==null)} role={b.playerRole} batters={string.Join(",", gm.attackTeam.batters.Select(x => x == null ? "null" : x.playerID + ":" + (x.parameter==null)))}");
			var bp = gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
			output.WriteLine($"pm batter {(bp==null ? "null" : bp.playerID + " " + (bp.parameter==null))}");
			Match.StateType last = Match.StateType.None;
			float swingAt = 0.2f;
			var sw = System.Diagnostics.Stopwatch.StartNew();
			int pitches = 0;
			while (sw.Elapsed.TotalSeconds < 20 && pitches < 12)
			{
				EngineLoop.Step();
				var st = gm.GetGameState();
				if (st != last) { output.WriteLine($"{Time.time:F2} {st} hit={gm.gameInfo.isHit} res={gm.gameInfo.hitResult} dist={gm.gameInfo.impactDistance:F1} lh={gm.gameInfo.LHValue:F1} lr={gm.gameInfo.LRValue:F1} f={gm.gameInfo.hitForce:F1} remain={gm.dataMgr.hrDerby.info.playTime:F1}"); last = st; }
				if (st == Match.StateType.Throw && !gm.gameInfo.isSwing && gm.gameInfo.hitRatio >= swingAt)
				{
					var ui = EngineLoop.AllObjects.SelectMany(go => go.GetComponents<MatchBatterUI>()).FirstOrDefault();
					ui.OnSwing();
					var p = gm.ballMgr.splineBall.FindPosition(gm.gameInfo.hitRatio + 0.3f / gm.gameInfo.ballSpeed);
					output.WriteLine($"  swing ratio={gm.gameInfo.hitRatio:F2} speed={gm.gameInfo.ballSpeed} ind={gm.gameInfo.hitIndicatorPos} point={p} timing={gm.gameInfo.swingTiming} miss={gm.gameInfo.isContactMiss} hit={gm.gameInfo.isHit} pitcherhand={gm.defenseTeam.pitcher.playerThrowHand.transform.position} zero={gm.ballMgr.splineZeroPos}");
					pitches++;
					swingAt += 0.05f;
				}
			}
		}
	}
}
