/*
 * Builds one mission package per row of the package definition table and keeps them sorted for
 * display. Server data arrives through AddGoodsData, AddPurchaseData and RefreshPurchaseData, each
 * matching packages by UID and re-sorting the list. IsEnableTakeMissionReward reads the stored
 * progress to decide what state a given reward step shows.
 */
using System;
using System.Collections.Generic;

public class MissionPackageManager : Singleton<MissionPackageManager>
{
	private List<MissionPackageData> missionPackageList;

	public List<MissionPackageData> packageList { get { return missionPackageList; } }
	
	/// <summary>
	/// Each row's definition is fetched again by its packageUID and its step rows are loaded by the
	/// same UID; the list is left unsorted until the first data update.
	/// </summary>
	public void		Initialize()
	{
		missionPackageList = new List<MissionPackageData>();
		
		for(int i = 0; i < Singleton<ShopDirectDefineTBL>.Inst.tblList.Count; i++)
		{
			MissionPackageData	data = new MissionPackageData();
			data.defineTBLData = Singleton<ShopDirectDefineTBL>.Inst.GetData(Singleton<ShopDirectDefineTBL>.Inst.tblList[i].packageUID);
			data.lstTBLData = Singleton<ShopDirectListTBL>.Inst.GetMissionListByUID(data.defineTBLData.packageUID);
			missionPackageList.Add(data);
		}
	}
	
	public void		Destroy()
	{
		if(missionPackageList != null)
		{
			missionPackageList.Clear();
			missionPackageList = null;
		}
	}
	
	public void		Cleanup()
	{
		if(missionPackageList != null)
		{
			missionPackageList.Clear();
		}
	}

	public void		ClearPurchaseData()
	{
		if(packageList != null)
		{
			foreach(var item in packageList)
			{
				if(item.purchaseData != null)
					item.purchaseData.Clear();
			}
		}
	}
	
	/// <summary>
	/// Links the goods record to every package whose UID equals the goods item UID, then re-sorts,
	/// because completion, purchase and goods order all drive CompareData.
	/// </summary>
	public void		AddGoodsData(GoodsData data)
	{
		if(data == null)
			return ;
		
		if(missionPackageList == null)
			return ;
		
		foreach(var item in missionPackageList)
		{
			if( item == null)
				continue;
		
			if(item.UID == data.itemUID)
				item.goodsData = data;
		}
		
		SortList();
	}
	
	/// <summary>
	/// Every package's purchase data is cleared first, so afterwards only the package matching
	/// nMissionProductUID holds progress.
	/// </summary>
	public void		AddPurchaseData(PackagePurchaseData data)
	{
		if(data == null)
			return ;
		
		if(missionPackageList == null)
			return ;
		
		foreach(var item in missionPackageList)
		{					
			if( item != null)
				item.purchaseData.Clear();
			
			if(item.UID == data.nMissionProductUID)
				item.purchaseData = data;
		}
		
		SortList();
	}

	/// <summary>
	/// Stores the received step count for the matching package; the list is re-sorted since
	/// completion depends on it.
	/// </summary>
	public void 	RefreshPurchaseData(int uid, byte recvIndex)
	{
		if(missionPackageList == null)
			return ;

		foreach(var item in missionPackageList)
		{
			if(item == null)
				continue;

			if(item.UID == uid)
				item.purchaseData.btCurrentRecvCount = recvIndex;
		}

		SortList();
	}
	
	/// <summary>
	/// Returns a new list without purchased packages and packages still holding a goods record with
	/// item UID 0, that is, no linked goods.
	/// </summary>
	public List<MissionPackageData>		GetMissionPackageList()
	{
		List<MissionPackageData>	temp = new List<MissionPackageData>();
		if(missionPackageList != null)
		{
			foreach(var item in missionPackageList)
			{
				if(item == null)
					continue;
				
				if(item.purchaseData.isPurchased)
					continue;
				
				if(item.goodsData.itemUID == 0)
					continue;
				
				temp.Add(item);
			}
		}
		
		return temp;
	}
	
	public MissionPackageData	GetMissionPackageDataByUID(int uid)
	{
		if(uid <= 0)
			return null;
		
		if(missionPackageList == null)
			return null;
		
		foreach(var item in missionPackageList)
		{
			if(item == null)
				continue;
			
			if(item.UID == uid)
				return item;
		}
		
		return null;
	}
	
	/// <summary>
	/// Step is one-based. Example: clear threshold 10, achievement 4 gives remaining 6; with a step
	/// clear condition of 8 the step is Progress, with 5 it is Lock. Once the threshold is met,
	/// with received count 1, step 1 is Complete, step 2 is Ready_Reward and step 3 is Ready_Over.
	/// A step beyond the row count gives Error, and an unknown UID gives None.
	/// </summary>
	public MissionPackage_StepState		IsEnableTakeMissionReward(int uid, byte step)
	{
		MissionPackageData	data = GetMissionPackageDataByUID(uid);
		
		if(data != null)
		{
			if(data.purchaseData.isPurchased != true)
				return MissionPackage_StepState.NotPurchase;
			
			if(data.lstTBLData.Count < step)
				return MissionPackage_StepState.Error;
			
			if(data.lstTBLData[step-1].missionAddClearCondition > data.purchaseData.nCurrentAchievementCount)
			{
				int remainCount = data.lstTBLData[step-1].missionAddClearCondition - data.purchaseData.nCurrentAchievementCount;
				if(remainCount <= data.lstTBLData[step-1].missionClearCondition)
					return MissionPackage_StepState.Progress;
				
				return MissionPackage_StepState.Lock;
			}
			
			if(step > 0)
			{
				if (data.purchaseData.btCurrentRecvCount >= step)		// ステップ達成済みです
					return MissionPackage_StepState.Complete;
				
				// 下のステップがクリアしていないと、このステップは受け取れません
				if(data.purchaseData.btCurrentRecvCount < (step-1))
					return MissionPackage_StepState.Ready_Over;
			}
			
			return MissionPackage_StepState.Ready_Reward;
		}

		return MissionPackage_StepState.None;
	}
	
	/// <summary>
	/// Removes only the first package with that UID.
	/// </summary>
	public void		RemoveData(int uid)
	{
		if(missionPackageList == null)
			return ;
		
		for(int i = 0;i < missionPackageList.Count;i++)
		{
			if(missionPackageList[i].UID == uid) 
			{
				missionPackageList.RemoveAt(i);
				break;
			}
		}
	}

	public void		SortList()
	{
		missionPackageList.Sort(MissionPackageData.CompareData);
	}
}
