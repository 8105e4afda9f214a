using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The tables that the game reads: all of them load from Resources/Table, and the strings reach the screens.
	public class TablesTests
	{
		[Fact]
		public void EveryTableLoadsAndTheLoginStringsComeBack()
		{
			EngineLoop.Reset();
			// An earlier test may have loaded them through the start; the game's own teardown forgets them.
			AppTables.Destroy();

			// As LogoScene and then LoginStatePatchComplete (through AppData) do.
			Assert.True(AppString.Initialize());
			AppTables.Initialize();

			Assert.True(AppTables.isValid);
			Assert.Equal("Connecting to the server...", Manage.Utility.GetString(999030));
		}

		[Fact]
		public void OnADeviceWhoseLocaleWritesACommaForTheDecimalTheTablesKeepTheirDecimals()
		{
			EngineLoop.Reset();
			AppTables.Destroy();
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				AppTables.Initialize();
				Assert.True(AppTables.isValid);
				// The table's "0.5" is half a metre, not five.
				Assert.Equal(0.5f, GameConfigTBL.GetData(GameConfigType.StrikeZoneWidth));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void TeamAbilityRowsLoadWithTheirParentsChildrenAndMaterials()
		{
			// The shipped table has no rows; two are put in its place: ability 1, and ability 2 under it with a player material.
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "Table", "TeamAbilityCreateBO.txt");
			string shipped = File.ReadAllText(file);
			string first = string.Join("\t", new[] { 1, 0, 1, 1, -1, -1, -1, -1, 5 }.Concat(Enumerable.Repeat(0, 8 + 56)));
			string second = string.Join("\t", new[] { 2, 0, 2, 1, 1, -1, -1, -1, 5 }.Concat(Enumerable.Repeat(0, 8)).Concat(new[] { 100005 }).Concat(Enumerable.Repeat(0, 55)));
			try
			{
				File.WriteAllText(file, first + "\n" + second + "\n");
				EngineLoop.Reset();
				Singleton<TeamAbilityCreateTBL>.Inst.Destroy();

				Assert.True(Singleton<TeamAbilityCreateTBL>.Inst.Initialize());
				Assert.Equal(new[] { 2, -1, -1, -1 }, TeamAbilityCreateTBL.GetData(1).childeID);
				Assert.Same(TeamAbilityCreateTBL.GetData(2), TeamAbilityCreateTBL.GetDataByPlayerID(100005));
			}
			finally
			{
				File.WriteAllText(file, shipped);
				EngineLoop.Reset();
				Singleton<TeamAbilityCreateTBL>.Inst.Destroy();
			}
		}

		[Fact]
		public void AnEmptyCellKeepsItsPlaceInTheRow()
		{
			TableReader reader = new TableReader();
			Assert.True(reader.Open("data", "Player"));
			Assert.True(reader.ReadLine(out string[] tokens));
			reader.Close();

			// The photo column is empty; the name ids after it stay in their columns.
			Assert.Equal("100001", tokens[0]);
			Assert.Equal("", tokens[11]);
			Assert.Equal("2000", tokens[12]);
		}
	}
}
