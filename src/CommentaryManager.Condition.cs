using System.Collections.Generic;

public partial class CommentaryManager {
	/// <summary>
	/// Picks one clip of the commentator group whose condition holds for the current batter.
	/// Func 0 has no condition; 1 needs at least Param at-bats, 2 at least Param hits, 3 a home run
	/// already hit this game. Returns null when the group is missing or no clip fits.
	/// </summary>
	private string CommentatorConditionCheck(int groupID)
	{
		List<CommentatorListData> listData = CommentatorListTBL.GetCommentatorListData(groupID);
		if(listData == null)
			return null;

		List<string> candidates = new List<string>();
		for(int i=0; i<listData.Count; ++i)
		{
			CommentatorListData data = listData[i];
			bool pass;
			switch(data.Func)
			{
			case 1:		pass = (m_AtBat >= data.Param); break;
			case 2:		pass = (m_Hits >= data.Param); break;
			case 3:		pass = m_bHomerun; break;
			default:	pass = true; break;
			}
			if(pass)
				candidates.Add(data.FileName);
		}

		if(candidates.Count == 0)
			return null;

		return candidates[UnityEngine.Random.Range(0, candidates.Count)];
	}
}
