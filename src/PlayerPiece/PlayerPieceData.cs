using System;
using System.Collections.Generic;

namespace PlayerPiece
{
	/// <summary>
	/// The user's piece exchange for today: pieces held, today's limit, and the players on offer.
	/// The daily limits run out at midnight.
	/// </summary>
	public class PlayerPieceData
	{
		public int playerUID;
		public string nickName;
		public ushort curPiece;
		public ushort todayMaxPiece;
		public ushort todayExtendCount;
		public ExpireTimer expireTime = new ExpireTimer();
		public List<PiecePlayerInfo> lstPiecePlayer = new List<PiecePlayerInfo>();

		public PlayerPieceData(int playerUID, string nickName, ushort curPiece, ushort todayMaxPiece, ushort todayExtendCount)
		{
			this.playerUID = playerUID;
			this.nickName = nickName;
			this.curPiece = curPiece;
			this.todayMaxPiece = todayMaxPiece;
			this.todayExtendCount = todayExtendCount;
			expireTime.Active((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
		}

		public void AddPiecePlayer(PiecePlayerInfo info)
		{
			lstPiecePlayer.Add(info);
		}

		public PiecePlayerInfo FindPiecePlayer(int playerUID)
		{
			return lstPiecePlayer.Find(p => p.playerUID == playerUID);
		}

		public PiecePlayerInfo FindPiecePlayerBySlot(byte slotNo)
		{
			return lstPiecePlayer.Find(p => p.slotNo == slotNo);
		}

		/// <summary>
		/// Each extension raises today's limit by the table's add value.
		/// </summary>
		public void UpdateTodayMaxPiece(ushort extendCount)
		{
			int added = (extendCount - todayExtendCount) * ManagePieceAddTBL.GetPieceAddValue();
			if (0 < added)
				todayMaxPiece = (ushort)(todayMaxPiece + added);
			todayExtendCount = extendCount;
		}
	}

	/// <summary>
	/// A player offered for pieces, in its slot: the pieces and gold the exchange needs.
	/// </summary>
	public class PiecePlayerInfo
	{
		public byte slotNo;
		public int playerUID;
		public byte needPiece;
		public byte recommand;
		public byte enchant;
		public byte rank;
		public long needGold;
		public PieceExchangeInfo exchangeInfo;

		public bool isRecommand { get { return recommand != 0; } }

		public PiecePlayerInfo(byte slotNo, int playerUID, byte needPiece, byte recommand, byte enchant, long needGold)
		{
			this.slotNo = slotNo;
			this.playerUID = playerUID;
			this.needPiece = needPiece;
			this.recommand = recommand;
			this.enchant = enchant;
			this.needGold = needGold;
		}

		public void SetExchangeInfo(PieceExchangeInfo info)
		{
			exchangeInfo = info;
		}
	}

	/// <summary>
	/// How often a player can still be exchanged: by the user, and in all (with its sale).
	/// </summary>
	public class PieceExchangeInfo
	{
		public ushort leftCount;
		public int totalCount;
		public ushort totalLeftCount;
		public byte salePer;

		public PieceExchangeInfo(ushort leftCount, int totalCount, ushort totalLeftCount, byte salePer)
		{
			this.leftCount = leftCount;
			this.totalCount = totalCount;
			this.totalLeftCount = totalLeftCount;
			this.salePer = salePer;
		}
	}

	/// <summary>
	/// The lobby's piece entry: whether an event runs, the exchanges made, and the piece price.
	/// </summary>
	public class PieceLobbyInfo
	{
		public byte isEvent;
		public int exchangeCount;
		public ushort piecePrice;

		public PieceLobbyInfo(byte isEvent, int exchangeCount, ushort piecePrice)
		{
			this.isEvent = isEvent;
			this.exchangeCount = exchangeCount;
			this.piecePrice = piecePrice;
		}
	}
}
