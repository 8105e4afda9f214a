using UnityEngine;
using PlayerEquipManage;

/// <summary>
/// Player equipment panel of the team management screen: the player select step, then the step
/// that puts pieces on that player and takes them off; one of them shows at a time.
/// </summary>
public class PlayerEquipmentSceneUI : UIBase
{
	public EquipmentPlayerSelectStepUI uiPlayerSelectStep;
	public EquipmentEquipSelectStepUI uiEquipSelectStep;

	public TStateManager<StepType> stepMgr { get; private set; }

	public override void Init()
	{
		base.Init();

		uiPlayerSelectStep.Init();
		uiEquipSelectStep.Init();

		stepMgr = new TStateManager<StepType>();
		stepMgr.Add(StepType.PlayerSelect, uiPlayerSelectStep);
		stepMgr.Add(StepType.EquipSelect, uiEquipSelectStep);
	}

	/// <summary>
	/// A tap on a piece of the equipment list (its rows come with the list's prefab).
	/// </summary>
	public void OnClickEquip(int uniqueID)
	{
		uiEquipSelectStep.uiEquipList.OnSelectEquip(Singleton<EquipManager>.Inst.FindEquip(uniqueID));
	}
}
