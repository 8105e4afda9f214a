/*
 * Runs the position pad as toggles where the group keys All, All_P and All_B exclude each other
 * and the single-position keys. Init binds every key to OnClickPadKey; Apply then stores the
 * owner's callback and lights All. Pressing a group key turns all other keys off. The first single
 * key pressed after a group key turns the three group keys off and reports All as false to the
 * owner. If no key is lit, All is pressed again.
 */
using UnityEngine;


public class AuctionDetailSearchPadUI : UIBase
{
	// ---------------------------------------------------------------------------------
	#region Unit Edit 

	public	PlayerPositionPadKeyUI[]	padKeyUIs = new PlayerPositionPadKeyUI[(int)PlayerPositionPadKeyUI.KeyType.Max];
	
	#endregion
	#region Property
	// ---------------------------------------------------------------------------------

	public dgOnClickPadKey	onClickPad;

	/// <summary>
	/// True while a group key is lit; it makes the first single-key press reset the group keys
	/// exactly once.
	/// </summary>
	private	bool			isGroupKey;

	#endregion


	// ---------------------------------------------------------------------------------
	#region Init & Open & Close
	// ---------------------------------------------------------------------------------


	// 외부에서 ApplyUI 호출 해야함.
	public override void Init ()
	{
		base.Init();

		// Keys are looked up by their KeyType integer value, so padKeyUIs needs a slot for each
		// value used here.
		InitPadKey(PlayerPositionPadKeyUI.KeyType.All);
		InitPadKey(PlayerPositionPadKeyUI.KeyType.All_P);
		InitPadKey(PlayerPositionPadKeyUI.KeyType.All_B);

		InitPadKey(PlayerPositionPadKeyUI.KeyType.FB);
		InitPadKey(PlayerPositionPadKeyUI.KeyType.SB);	
		InitPadKey(PlayerPositionPadKeyUI.KeyType.TB);
		InitPadKey(PlayerPositionPadKeyUI.KeyType.SS);

		InitPadKey(PlayerPositionPadKeyUI.KeyType.LF);
		InitPadKey(PlayerPositionPadKeyUI.KeyType.C);

		InitPadKey(PlayerPositionPadKeyUI.KeyType.DH);

		InitPadKey(PlayerPositionPadKeyUI.KeyType.SP);
		InitPadKey(PlayerPositionPadKeyUI.KeyType.RP);
		InitPadKey(PlayerPositionPadKeyUI.KeyType.CP);

		InitPadKey(PlayerPositionPadKeyUI.KeyType.CF);		
		InitPadKey(PlayerPositionPadKeyUI.KeyType.RF);		
	}

	public override void Clear ()
	{
		base.Clear();
	}

	public	void	Apply ( dgOnClickPadKey onAction )
	{
		onClickPad	= onAction;

		// All is lit without calling onClickPad, so the owner is not notified here.
		OnValuePadKey(PlayerPositionPadKeyUI.KeyType.All);
	}

	#endregion


	// ---------------------------------------------------------------------------------
	#region Apply Event
	// ---------------------------------------------------------------------------------

	private void	InitPadKey(PlayerPositionPadKeyUI.KeyType keyType)
	{
		// 확인용 
		App.Utility.Assert (null != padKeyUIs);
		App.Utility.Assert (((int)keyType) < padKeyUIs.Length);
		padKeyUIs[(int)keyType].Setting(keyType, OnClickPadKey);
	}

	private void	OnClickPadKey (PlayerPositionPadKeyUI.KeyType keyType, bool value)
	{
		// Only presses that turn a key on are handled and forwarded; an unchecked key reaches only
		// the empty-pad check below.
		if (true == value)
		{
			// The pad state is updated before forwarding. With All lit, pressing SS first sends
			// (All, false), emptying the owner's list, then sends (SS, true), leaving just SS.
			OnValuePadKey(keyType);

			if (null != onClickPad)	onClickPad(keyType, value);
		}

		// Re-enters with All on, which lights All and reports it; the next check then finds a lit
		// key and stops.
		if (IsNonSelected())		OnClickPadKey(PlayerPositionPadKeyUI.KeyType.All, true);
	}

	private void	OnValuePadKey (PlayerPositionPadKeyUI.KeyType keyType)
	{
		switch (keyType)
		{
			case PlayerPositionPadKeyUI.KeyType.All:
			case PlayerPositionPadKeyUI.KeyType.All_P:
			case PlayerPositionPadKeyUI.KeyType.All_B:
			{
				isGroupKey	= true;

				PlayerPositionPadKeyUI	keyTarget;
				PlayerPositionPadKeyUI[]	list	= padKeyUIs;
				for (int i = 0; i < list.Length; ++i)
				{
					keyTarget	= list [i];
					// Only the pressed group key is lit; every other key, group or single, is
					// turned off.
					keyTarget.OnValuePad (keyTarget.keyType == keyType);
				}
			}	break;
			default:
			{
				if (true == isGroupKey)
				{
					isGroupKey	= false;

					SetToggleValue(PlayerPositionPadKeyUI.KeyType.All, false);				
					SetToggleValue(PlayerPositionPadKeyUI.KeyType.All_P, false);
					SetToggleValue(PlayerPositionPadKeyUI.KeyType.All_B, false);

					if (null != onClickPad)	onClickPad (PlayerPositionPadKeyUI.KeyType.All, false);
				}

			}	break;
		}
	}

	private bool	IsNonSelected ()
	{
		PlayerPositionPadKeyUI	keyTarget;
		PlayerPositionPadKeyUI[]	list	= padKeyUIs;
		for (int i = 0; i < list.Length; ++i)
		{
			keyTarget	= list [i];
			// Empty slots are skipped, so they count as unselected.
			if (null != keyTarget && true == keyTarget.isSelected)
			{
				return	false;
			}
		}
	
		return	true;
	}

	private void	SetToggleValue (PlayerPositionPadKeyUI.KeyType keyType, bool value)
	{
		// 확인용 
		App.Utility.Assert (null != padKeyUIs);
		App.Utility.Assert (((int)keyType) < padKeyUIs.Length);
		padKeyUIs[(int)keyType].OnValuePad (value);
	}

	#endregion
}
