using UnityEngine;

namespace Match
{
	/// <summary>
	/// Rewards of one match. Clear resets eventGoldRate to 1.0, not 0, and resets every other field
	/// to zero, null or default.
	/// </summary>
	public class GameReward
	{
		/// <summary>이벤트 골드 배율.</summary>
		public double eventGoldRate { get; private set; }

		/// <summary>매치 포인트.</summary>
		public int matchPoint { get; private set; }

		/// <summary>활동 포인트.</summary>
		public int activePoint { get; private set; }

		/// <summary>추가 포인트.</summary>
		public int additionPoint { get; private set; }

		/// <summary>미션 보상.</summary>
		public int missionPoint { get; private set; }

		/// <summary>MVP 포인트.</summary>
		public int mvpPoint { get; private set; }

		/// <summary>합계 포인트 </summary>
		public int totalPoint
		{
			// additionPoint is left out of the total. For example, match 10, active 5, mission 3
			// and mvp 2 give 20 whatever additionPoint holds.
			get { return matchPoint + activePoint + missionPoint + mvpPoint; }
		}

		/// <summary>Ball Pick 선택 보상 </summary>
		public ItemUnit pickItem { get; private set; }

		/// <summary>CardPacket 또는 ItemPacket의 장식 아이템 정보</summary>
		public ItemUnits decoItems { get; private set; }

		/// <summary>CardPacket 또는 ItemPacket의 리듬 아이템 정보</summary>
		public ItemUnit comboItem { get; private set; }

		/// <summary>액션 플레이어 포인트 </summary>
		public int actionPoint { get; private set; }

		/// <summary>액션 플레이어 훈련 포인트 </summary>
		public int trainingPoint { get; private set; }

		/// <summary>필드 리그 포인트 </summary>
		public long clubWarPoint { get; private set; }

		/// <summary>프리미엄 효과 값 </summary>
		public int buffEffectValue { get; private set; }

		/// <summary>프리미엄 축하 보상 </summary>
		public int buffEffectReward { get; private set; }

		/// <summary>
		/// Etc 상황 클리어
		/// </summary>
		public void Clear()
		{
			// 1.0 is the same value SetEventRate(100) gives.
			eventGoldRate = 1.0;
			matchPoint = 0;
			activePoint = 0;
			additionPoint = 0;
			missionPoint = 0;
			mvpPoint = 0;
			pickItem = default( ItemUnit );
			decoItems = null;
			comboItem = default( ItemUnit );
			actionPoint = 0;
			trainingPoint = 0;
			clubWarPoint = 0L;
			buffEffectValue = 0;
			buffEffectReward = 0;
		}

		/// <summary>
		/// 모든 상황을 지정된 개체에 출력.
		/// </summary>
		public void CopyTo( GameReward obj )
		{
			obj.eventGoldRate = eventGoldRate;
			obj.matchPoint = matchPoint;
			obj.activePoint = activePoint;
			obj.additionPoint = additionPoint;
			obj.missionPoint = missionPoint;
			obj.mvpPoint = mvpPoint;
			// Ball Pick 선택
			obj.pickItem = pickItem;
			// decoItems is assigned by reference, so both objects share one list and an
			// AddDecoItem on either shows in both.
			obj.decoItems = decoItems;
			obj.comboItem = comboItem;
			obj.actionPoint = actionPoint;
			obj.trainingPoint = trainingPoint;
			obj.clubWarPoint = clubWarPoint;
			obj.buffEffectValue = buffEffectValue;
			obj.buffEffectReward = buffEffectReward;
		}

		/// <summary>
		/// 골드 이벤트 배율 설정.
		/// </summary>
		/// <param name="goldRate"></param>
		public void SetEventRate( int goldRate )
		{
			// goldRate is a percentage: 150 gives 1.5 and 100 gives 1.0.
			eventGoldRate = goldRate * 0.01;
		}

		/// <summary>
		/// 보상 포인트 설정.
		/// </summary>
		/// <param name="match"></param>
		/// <param name="active"></param>
		/// <param name="addition"></param>
		public void AddRewardPoint( int match, int active, int addition )
		{
			// Despite the Add names, these setters overwrite earlier values rather than
			// accumulate.
			matchPoint = match;
			activePoint = active;
			additionPoint = addition;
		}

		/// <summary>
		/// 추가 보상 포인트 설정.
		/// </summary>
		/// <param name="mission"></param>
		/// <param name="mvp"></param>
		public void AddRewardPointEx( int mission, int mvp )
		{
			missionPoint = mission;
			mvpPoint = mvp;
		}

		/// <summary>Ball Pick 디자인 아이템 보상 설정</summary>
		/// <param name="iID"></param>
		/// <param name="count"></param>
		public void SetPickItem( int iID, int count )
		{
			pickItem = new ItemUnit( iID, count );
		}

		/// <summary>디자인 아이템 목록 초기화</summary>
		/// <param name="count">리스트 용량.</param>
		public void NewDecoItems( int count )
		{
			// Must run before AddDecoItem, which adds to decoItems without a null check. Clear
			// sets decoItems back to null.
			decoItems = new ItemUnits( count );
		}

		/// <summary>디자인 아이템 보상 설정</summary>
		/// <param name="iID"></param>
		/// <param name="count"></param>
		public void AddDecoItem( int iID, int count )
		{
			// Entries with a zero or negative ID or count are skipped without notice.
			if( 0 < iID )
				if( 0 < count )
					decoItems.Add( new ItemUnit( iID, count ) );
		}

		/// <summary>리듬 아이템 보상 설정</summary>
		/// <param name="iID"></param>
		/// <param name="count"></param>
		public void SetComboItem( int iID, int count )
		{
			comboItem = new ItemUnit( iID, count );
		}

		/// <summary>액션 포인트 보상 설정</summary>
		public void AddActionPoint( int point )
		{
			actionPoint = point;
		}

		/// <summary>훈련 포인트 보상 설정</summary>
		public void AddTrainingPoint( int point )
		{
			trainingPoint = point;
		}

		/// <summary>클럽 보상 설정</summary>
		public void AddClubWarPoint( long point )
		{
			clubWarPoint = point;
		}

		/// <summary>프리미엄 효과 (보상) 설정 </summary>
		public void SetPremiumBuff( int value, int reward )
		{
			buffEffectValue = value;
			buffEffectReward = reward;
		}

		/// <summary>수집용.</summary>
		public class EXP
		{
			public int uID;
			public int pID;
			public byte enchant;
			public int cardKind;
			/// <summary>PlayerPosition</summary>
			public int position;
			/// <summary>팀리스트의 인덱스.</summary>
			public int index;
			/// <summary>초기화</summary>
			public EXP( PlayerBase player, int _index )
			{
				uID = player.uniqueID;
				pID = player.playerID;
				enchant = player.playerEnchant;
				cardKind = player.cardKind;
				position = ( int )player.mainPosition;
				index = _index;
			}
			/// <summary>정렬.</summary>
			public static int CompareByIndex( EXP left, EXP right )
			{
				// Orders ascending by team-list index.
				if( left.index > right.index )
					return 1;
				if( left.index < right.index )
					return -1;
				return 0;
			}
		}
	}
}
