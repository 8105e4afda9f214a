using System.Globalization;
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
