/// <summary>
/// One of today's daily missions: its table row, its progress and its state.
/// </summary>
public class MissionDailyData
{
	public const byte STATE_DOING = 0;		// 진행중
	public const byte STATE_COMPLETE = 1;	// 완료, 보상 대기
	public const byte STATE_REWARD = 2;		// 보상 받음

	public MissionDailyTBLData m_data;
	public byte btInfoIdx;
	public byte nState;

	public bool isComplete { get { return STATE_COMPLETE == nState; } }
	public bool isReward { get { return STATE_REWARD == nState; } }

	public MissionDailyData(MissionDailyTBLData data, byte infoIdx, byte state)
	{
		m_data = data;
		btInfoIdx = infoIdx;
		nState = state;
	}
}
