/// <summary>
/// Seven entries numbered 0–6, UI through GameState, with Max 7 sizing any per-entry array.
/// </summary>
enum FPS_Type
{
    UI,
    BallManager,
    GameCamera,
    StadiumManager,
    PlayerManager,
    DefenseAIManager,
    GameState,
    Max,
}
