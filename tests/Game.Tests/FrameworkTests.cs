/*
 * Checks the engine-side building blocks directly, with no server: the object pool, the scene
 * manager's back history, the expiry timer and the text-table reader. Each test builds its own
 * objects and asserts on what the calls return.
 */
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The rules that every screen and scene rests on: pooled copies, the scene history, timers, tables.
	public class FrameworkTests
	{
		[Fact]
		public void PoolReusesAGivenBackCopy()
		{
			EngineLoop.Reset();
			GameObject root = new GameObject("root");
			GameObject list = new GameObject("list");
			GameObjectPool pool = GameObjectPool.MakeComponent(root, new GameObject("item"), 1, 1);

			GameObject first = pool.AddChild(list);
			// Remove returns true while list holds a copy it can give back, and false once none
			// remains.
			Assert.True(pool.Remove(list));
			Assert.False(pool.Remove(list));
			// The copy given back is the one AddChild hands out next; while that copy is in use,
			// the following AddChild has to make a new one.
			Assert.Same(first, pool.AddChild(list));
			Assert.NotSame(first, pool.AddChild(list));
		}

		/// <summary>
		/// An empty scene whose flags the test sets, so only the manager's history rules are
		/// tested.
		/// </summary>
		class Scene : TSceneManager<int>.IScene
		{
			public bool isRootScene { get; set; }
			public bool isBackScene { get; set; }
			public void Enter() { }
			public void Execute() { }
			public void Exit() { }
		}

		[Fact]
		public void BackReturnsThroughTheHistoryToTheRoot()
		{
			TSceneManager<int> scenes = new TSceneManager<int>();
			scenes.Initialize();
			scenes.Add(1, new Scene { isRootScene = true, isBackScene = true });
			scenes.Add(2, new Scene { isBackScene = true });
			scenes.Add(3, new Scene());
			scenes.Add(4, new Scene { isBackScene = true });

			Assert.True(scenes.Change(1));
			// Changing to the scene that is already current is refused.
			Assert.False(scenes.Change(1));
			Assert.True(scenes.Change(2));
			Assert.True(scenes.Change(3));
			Assert.True(scenes.Change(4));
			// Four changes leave three history entries.
			Assert.Equal(3, scenes.stackCount);

			Assert.True(scenes.Return());
			// Return from 4 lands on 2, not on 3: scene 3, whose isBackScene is false, is passed
			// over.
			Assert.Equal(2, scenes.currentScene);
			Assert.True(scenes.Return());
			Assert.Equal(1, scenes.currentScene);
			// The root scene ends the history, so Return from it fails.
			Assert.False(scenes.Return());

			Assert.True(scenes.Change(2));
			Assert.True(scenes.Change(1));
			// Going to the root from 2 cuts the history back to one entry; a key that was never
			// added, such as 5, is refused.
			Assert.Equal(1, scenes.stackCount);
			Assert.False(scenes.Change(5));
		}

		[Fact]
		public void TimerExpiresWhenItsTimeHasPassed()
		{
			ExpireTimer timer = new ExpireTimer();
			// A timer that was never activated reads as expired.
			Assert.True(timer.isExpire);
			timer.Active(0.2);
			Assert.False(timer.isExpire);
			// 300 ms is longer than the 0.2 given to Active, so the timer must show as expired by
			// then.
			Thread.Sleep(300);
			Assert.True(timer.isExpire);
		}

		[Fact]
		public void TableReaderSkipsNotesAndSplitsCells()
		{
			TableReader reader = new TableReader();
			// Open returns false for a table that does not exist.
			Assert.False(reader.Open("Table", "NoSuchTable.txt"));

			Assert.True(reader.Open("dbdata", "tblStringList.txt"));
			Assert.True(reader.ReadLine(out string[] tokens));
			Assert.Equal(6, tokens.Length);
			Assert.Equal("900957", tokens[0]);
			// Reading to the end leaves tokens null after the final call, which returns false.
			while (reader.ReadLine(out tokens)) { }
			Assert.Null(tokens);
			reader.Close();
		}
	}
}
