/// <summary>
/// Slots of the roulette screen's children (RouletteGambleUI).
/// </summary>
public enum eChildUI
{
	UI_ROULETTE_CRANK = 0,
	UI_ROULETTE_CONTROL,
	UI_ROULETTE_RESULT,
	UI_ROULETTE_LIST,
}
