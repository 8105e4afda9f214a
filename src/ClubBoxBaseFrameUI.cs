/*
 * Loads the ClubBoxBaseFrame prefab on Awake, attaches an instance under this object, passes it
 * the inspector-set close, OK and cancel delegates, and applies the configured button mode and
 * title. The public setters then edit that instance and do nothing while it is still null.
 */
using UnityEngine;

public class ClubBoxBaseFrameUI : MonoBehaviour
{
	#region Public

	public enum Mode{
		OneButton,
		TwoButton,
		NotButton
	}
	#endregion

	#region Private

	/// <summary>
	/// Frame instance created by Load; each setter below checks it before use.
	/// </summary>
	private ClubBoxBaseFrameRC boxRC;

	[SerializeField]
	private Mode boxMode = Mode.TwoButton;
	
	[SerializeField]
	private int titleStringID;
	
	[SerializeField]
	private EventDelegate onClose;
	
	[SerializeField]
	private EventDelegate onOk;
	
	[SerializeField]
	private EventDelegate onCancel;

	#endregion

	#region UnityMethod

	private void Awake(){
		Load();
	}

	#endregion
	
	#region PublicMethod
	
	private void Load () {
		if(boxRC == null){
			var boxResource = Resources.Load("Prefab/ClubBox/ClubBoxBaseFrame") as GameObject;
			boxRC = Instantiate(boxResource).GetComponent<ClubBoxBaseFrameRC>();
			GameObjectUtil.AttachObject(gameObject, boxRC.gameObject);
			// The delegates are handed over before boxRC.Load() is called, and the mode and title
			// are applied only after that call.
			boxRC.onClose = onClose;
			boxRC.onOk = onOk;
			boxRC.onCancel = onCancel;
			boxRC.Load();
			ChangeMode(boxMode);
			SetTitle(titleStringID);
		}
	}
	
	/// <summary>
	/// OneButton shows only the one-button group, TwoButton shows only the two-button group, and
	/// NotButton hides both; a group that is not assigned is skipped.
	/// </summary>
	public void ChangeMode(Mode mode){
		if(boxRC == null){
			return;
		}
		
		if(mode == Mode.OneButton){
			if(boxRC.go_OneBtnGroup != null){
				boxRC.go_OneBtnGroup.SetActive(true);
			}
			if(boxRC.go_TwoBtnGroup != null){
				boxRC.go_TwoBtnGroup.SetActive(false);
			}
		}
		else if(mode == Mode.TwoButton){
			if(boxRC.go_OneBtnGroup != null){
				boxRC.go_OneBtnGroup.SetActive(false);
			}
			if(boxRC.go_TwoBtnGroup != null){
				boxRC.go_TwoBtnGroup.SetActive(true);
			}
		}
		else if(mode == Mode.NotButton){
			if(boxRC.go_OneBtnGroup != null){
				boxRC.go_OneBtnGroup.SetActive(false);
			}
			if(boxRC.go_TwoBtnGroup != null){
				boxRC.go_TwoBtnGroup.SetActive(false);
			}
		}
	}
	
	public void SetTitle(int titleNo){
		SetTitle(Manage.Utility.GetString(titleNo));
	}
	
	public void SetTitle(string title){
		if(boxRC != null){
			if(boxRC.label_Title != null){
				UIUtil.SetLabel(boxRC.label_Title,title);
			}
		}
	}
	
	public void SetOKButtonName(int nameNO){
		SetOKButtonName(Manage.Utility.GetString(nameNO));
	}
	
	public void SetOKButtonName(string name){
		// The same name is written to both OK labels, and either label may be unassigned.
		if(boxRC != null){
			if(boxRC.label_OKName_1 != null){
				UIUtil.SetLabel(boxRC.label_OKName_1,name);
			}
			if(boxRC.label_OKName_2 != null){
				UIUtil.SetLabel(boxRC.label_OKName_2,name);
			}
		}
	}
	
	public void SetCancelButtonName(int nameNO){
		SetCancelButtonName(Manage.Utility.GetString(nameNO));
	}
	
	public void SetCancelButtonName(string name){
		if(boxRC != null){
			if(boxRC.label_CancelName != null){
				UIUtil.SetLabel(boxRC.label_CancelName,name);
			}
		}
	}
	#endregion
}
