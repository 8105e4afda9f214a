/*
 * Builds an editor-style viewer that shows one player model with its equipment and uniform, and
 * lets the user turn the model or light and move or zoom the camera with the mouse. Start first
 * sets up the resource cache and the parts table, then picks a default uniform and loads one
 * player. LoadPlayer replaces the current Match.Player, fills the labels from the player and parts
 * tables, and then applies scale, uniform and the batter role, in that order. The player,
 * uniformData and setItemDic are shared by the equip, team and set-effect methods, so LoadPlayer
 * must run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTool : MonoBehaviour
{
	public ResourceCacheManager mgr;
	/// <summary>
	/// Parts items grouped by equip type; LoadData fills it and GetTypeOfParts reads it.
	/// </summary>
	Dictionary<PlayerEquipParts, List<PartsItemData>> hashPart;
	public ScaleTool scaleTool;

	public GameObject goPlayer;
	public Match.Player player;

	public List<RuntimeAnimatorController> listAnimator = new List<RuntimeAnimatorController>();
	public PlayerPartsData partsData;

	/// <summary>
	/// Parallel to uniid: the same index gives one table entry's team name and key.
	/// </summary>
	public List<string> uniname = new List<string>();
	public List<int> uniid = new List<int>();
	public TeamUniformData uniformData;

	public UITexture texPhoto;
	public UILabel uiLabelPlayerID;
	public UILabel uiLabelPartsID;
	public UILabel uiLabelName;
	public UILabel uiLabelTeam;
	public GameObject goBtn;
	public GameObject goModel;
	public Light light;

	[HideInInspector]
	public bool bEnablePartsData;
	[HideInInspector]
	public string szName;

	/// <summary>
	/// Drag anchors from the previous frame, so each mouse drag applies only the change since then.
	/// </summary>
	Vector3 vCamPos;
	float modelY;
	Vector3 vStartC;
	Vector3 vLight;
	Vector3 vLightC;
	bool bInputLeftCtrl;

	void Start()
	{
		GameSetting.Name_Language = GameSetting.LANGUAGE.KOR;
		GameSetting.gQuality = GameSetting.GrapicQuality.High;
		// Saved before any panning so that ResetCamPos can restore it.
		vCamPos = Camera.main.transform.position;

		// Prepare Resource
		AppData.Initialize();
		mgr = new ResourceCacheManager();
		mgr.Initialize (true);
		// hashPart must exist before LoadData, which clears it and then fills it through mgr.
		hashPart = new Dictionary<PlayerEquipParts, List<PartsItemData>>();

		LoadData ();

		var dic = TeamUniformTBL.GetDicData();
		foreach( var d in dic )
		{
			uniname.Add( d.Value.szTeamName );
			uniid.Add( d.Key );
		}

		bEnablePartsData = false;

		// Tries three uniform IDs in turn and keeps the first one the table returns.
		uniformData = TeamUniformTBL.GetData(110001);
		if (uniformData == null)
		{
			uniformData = TeamUniformTBL.GetData(120001);
			if (uniformData == null)
			{
				uniformData = TeamUniformTBL.GetData(100001);
			}
		}
		scaleTool.SetOrig (true);

		// Light rotation saved so that ResetCamPos can restore it.
		vLightC = light.transform.rotation.eulerAngles;
		LoadPlayer (10000001, 0);
		scaleTool.ResetScale ();
		AtkEquip ();
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.LeftControl))
		{
			bInputLeftCtrl = true;
		}
		else if (Input.GetKeyUp (KeyCode.LeftControl))
		{
			bInputLeftCtrl = false;
		}

		if (bInputLeftCtrl)
		{
			if (Input.GetMouseButtonDown (0))
			{
				if (scaleTool.bSolo)
				{
					scaleTool.EndEdit (true);
				}
				// The axes are stored swapped: x holds the mouse y and y holds the mouse x.
				vLight.x = Input.mousePosition.y;
				vLight.y = Input.mousePosition.x;
			}
			else if (Input.GetMouseButton (0))
			{
				if (scaleTool.bSolo)
				{
					scaleTool.EndEdit (true);
				}
				var o = Input.mousePosition;
				float x = o.x - vLight.y;
				vLight.y = Input.mousePosition.x;
				float y = Input.mousePosition.y - vLight.x;
				vLight.x = Input.mousePosition.y;
				// Ctrl plus left drag turns the light by half a degree per pixel: moving 20 px
				// right adds 10 degrees to its x angle, and vertical movement changes its y angle.
				light.transform.localEulerAngles = new Vector3 (light.transform.localEulerAngles.x + x * 0.5f, light.transform.localEulerAngles.y + y * 0.5f, 0);
			}
		}
		else
		{
			if (Input.GetMouseButtonDown (0))
			{
				if (scaleTool.bSolo)
				{
					scaleTool.EndEdit (true);
				}
				modelY = Input.mousePosition.x;
			}
			else if (Input.GetMouseButton (0))
			{
				if (scaleTool.bSolo)
				{
					scaleTool.EndEdit (true);
				}
				// A plain left drag spins the model about its vertical axis: 40 px to the right
				// adds 20 degrees.
				float n = Input.mousePosition.x - modelY;
				goModel.transform.localEulerAngles = new Vector3 (0, goModel.transform.localEulerAngles.y + n * 0.5f, 0);
				modelY = Input.mousePosition.x;
			}
		}

		if (Input.GetMouseButtonDown (1))
		{
			if (scaleTool.bSolo)
			{
				scaleTool.EndEdit (true);
			}
			vStartC = Input.mousePosition;
		}
		else if (Input.GetMouseButton (1))
		{
			if (scaleTool.bSolo)
			{
				scaleTool.EndEdit (true);
			}
			Vector3 v = Input.mousePosition;
			float p = v.x - vStartC.x;
			float q = Input.mousePosition.y - vStartC.y;
			vStartC.x = Input.mousePosition.x;
			vStartC.y = Input.mousePosition.y;

			Vector3 vMove = Camera.main.transform.position;
			// Right drag pans the camera by 0.01 units per pixel. A 100 px move to the right
			// shifts it +1 on x, and an upward drag lowers it.
			vMove.x = vMove.x + p * 0.01f;
			vMove.y = vMove.y - q * 0.01f;
			Camera.main.transform.position = vMove;
		}

		if (Input.GetAxis ("Mouse ScrollWheel") < 0)
		{
			if (scaleTool.bSolo)
			{
				scaleTool.EndEdit (true);
			}
			// Zoom changes the field of view by 0.3 for each frame the wheel axis is nonzero; the
			// code sets no limit.
			Camera.main.fieldOfView += 0.3f;
		}

		if (Input.GetAxis ("Mouse ScrollWheel") > 0)
		{
			if (scaleTool.bSolo)
			{
				scaleTool.EndEdit (true);
			}
			Camera.main.fieldOfView -= 0.3f;
		}
	}

	public void LoadPlayer( int nPlayerID = 0, int nUniformID = 0 )
	{
		if (player != null)
		{
			// The old player's parts are reset before the reference is dropped.
			player.parts.ResetParts();
			player = null;
		}

		texPhoto.mainTexture = null;
		PlayerBase playerBase = null;

		PlayerData baseData = PlayerTBL.GetData (nPlayerID);
		if (baseData != null)
		{
			// If the ID is missing from the table, playerBase stays null and the player is still
			// built from it.
			playerBase = new PlayerBase (nPlayerID, baseData);
		}

		player = new Match.Player (playerBase, true);
		player.Initialize( goPlayer, E_PLAYER_POSITION.ePP_NONE, false, nUniformID );
		player.playerObject.transform.position = Vector3.zero;
		scaleTool.player = player;
		player.parts.partsMgr = mgr;

		partsData = null;
		bEnablePartsData = false;
		// This scale UID is used unless parts data supplies its own.
		int nScaleUID = 1200002;
		goBtn.SetActive (false);

		if (nPlayerID == 0)
		{
			uiLabelPlayerID.text = "ID: ";
			uiLabelPartsID.text = string.Empty;
			szName = "이름 없 는 ";
			uiLabelTeam.text = string.Empty;
			uiLabelName.text = string.Empty;
		}
		else
		{
			PlayerData p = PlayerTBL.GetData (nPlayerID);
			if (p != null)
			{
				goBtn.SetActive (true);
				szName = p.name;
				uiLabelPlayerID.text = string.Format ("ID: {0}", nPlayerID);
				uiLabelTeam.text = string.Format ("팀: {0}", p.teamNo);
				uiLabelName.text = string.Format ("선수명: {0}", szName);
				// Only when the parts entry exists is the photo loaded and the equip role applied.
				partsData = PlayerPartsTBL.GetData (p.partsID);
				uiLabelPartsID.text = string.Format ("장비ID: {0}", p.partsID);
				if (partsData != null)
				{
					bEnablePartsData = true;
					texPhoto.mainTexture = Resources.Load (ResourcePathConfig.g_PathPlayerPhotoTexture + p.playerPhoto) as Texture2D;
					nScaleUID = partsData.nScaleUID;
					player.parts.SetEquipRole (partsData);
				}
			}
			else
			{
				uiLabelPlayerID.text = "ID: ";
				uiLabelPartsID.text = string.Empty;
				uiLabelTeam.text = string.Empty;
				uiLabelName.text = string.Empty;
				szName = "이름 없 는 ";
				Debug.LogError(string.Format( "FAIL - PlayerTBL.GetData({0})", nPlayerID));
			}
		}

		// Runs on every path, so even an unknown ID gets the default scale, the current uniform
		// and the batter role.
		scaleTool.SetScaleData (nScaleUID, false);
		SetTeam (uniformData);
		AtkEquip ();
	}

	public void LoadData()
	{
		// Clearing first lets LoadData be called again without stale entries.
		hashPart.Clear ();

		if (null == PlayerDefinePartsItemTBL.GetDicData ())
		{
			UnityEngine.Debug.LogError ("Failed to Get PlayerDefinePartsItemTBL.");
			return;
		}

		int quality = (int)GameSetting.gQuality;
		foreach (var pair in PlayerDefinePartsItemTBL.GetDicData())
		{
			List<PartsItemData> list;
			// A list is created the first time each equip type appears.
			if (!hashPart.ContainsKey (pair.Value.eType))
			{
				list = new List<PartsItemData> ();
				hashPart.Add (pair.Value.eType, list);
			} else if (!hashPart.TryGetValue (pair.Value.eType, out list))
			{
				continue;
			}

			// The Contains check stops an item being listed twice, and its mesh, material and
			// texture are loaded once at the current quality.
			if (!list.Contains (pair.Value))
			{
				list.Add (pair.Value);

				mgr.LoadPartsMesh( pair.Value );
				mgr.LoadPartsMaterial( pair.Value, quality );
				mgr.LoadPartsTexture( pair.Value, quality );
			}
		}
	}

	public bool GetTypeOfParts( PlayerEquipParts eType, out List<PartsItemData> list )
	{
		// With no table, the caller gets an empty list and false; otherwise a missing type gives
		// false from TryGetValue.
		if (null == hashPart)
		{
			list = new List<PartsItemData> ();
			return false;
		}

		return hashPart.TryGetValue (eType, out list);
	}

	public void ResetModelRotation()
	{
		goModel.transform.rotation = Quaternion.Euler (Vector3.zero);
	}

	public void ResetCamPos()
	{
		// Restores the camera position and light angle from Start; the field of view is not reset.
		Camera.main.transform.position = vCamPos;

		light.transform.rotation = Quaternion.Euler (vLightC);
	}

	/// <summary>
	/// Maps a parts ID to the object EquipParts returned; for a repeated ID the first object is
	/// kept.
	/// </summary>
	public Dictionary<int, GameObject> setItemDic = new Dictionary<int, GameObject>();
	public bool displaySetEffect;

	public void EquipParts( int partsID )
	{
		GameObject go = player.parts.EquipParts (partsID);
		if (!setItemDic.ContainsKey (partsID))
		{
			setItemDic.Add (partsID, go);
		}
		if (null != EquipSetEffectTBL.GetData_ItemUID (partsID))
		{
		}
		ActiveSetItemEff ();
	}

	public void DeleteParts( int partsID )
	{
		player.parts.DeleteParts (partsID);
		setItemDic.Remove (partsID);
	}

	public void ActiveSetItemEff()
	{
		foreach (var pair in setItemDic)
		{
			if (pair.Value == null)
			{
				continue;
			}
			var anim = pair.Value.GetComponent<Animation> ();
			if( anim != null )
			{
				// Only parts whose Animation holds both set clips are touched: the current clip is
				// stopped, then either the attack set clip plays or the part's effect is switched
				// off.
				if (null != anim.GetClip (E_PLAYER_ANIM.eNOR_Set.ToString ()) && null != anim.GetClip (E_PLAYER_ANIM.eATK_Set.ToString ()))
				{
					anim.Stop ();

					if (displaySetEffect)
					{
						anim.Play (E_PLAYER_ANIM.eATK_Set.ToString ());
					}
					else
					{
						player.parts.SetPartOffEffect (pair.Value, false);
					}
				}
			}
		}
	}

	public void AtkEquip()
	{
		// The role is set before the role parts are switched, and set effects are applied again
		// afterwards.
		player.playerRole = E_PLAYER_POSITION.ePP_BATTER;

		player.parts.ActivePlayerRoleParts (true);
		ActiveSetItemEff ();
	}

	public void DefEquip()
	{
		player.playerRole = E_PLAYER_POSITION.ePP_P;

		player.parts.ActivePlayerRoleParts (true);
		ActiveSetItemEff ();
	}

	public void CatcherEquip()
	{
		player.playerRole = E_PLAYER_POSITION.ePP_C;

		player.parts.ActivePlayerRoleParts (true);
		ActiveSetItemEff ();
	}

	public void SetTeam( TeamUniformData uniform )
	{
		// Stored so that the next LoadPlayer applies the same uniform.
		uniformData = uniform;

		// The team's back number is loaded before the uniform is equipped.
		mgr.LoadBackNumber (uniform.nTeamID); // Load BackNumber Texture, Mesh

		player.parts.SetTeamEquip (uniform);
	}

	public void ResetView()
	{
		ResetCamPos ();
		ResetModelRotation ();
	}

	public void SetTeamData(int teamType, int teamYear, bool isHome)
	{
		// The key joins year and type: year 12 with type 5 gives 1205.
		int uniqueID = teamYear * 100 + teamType;
		TeamListData teamlist = TeamListTBL.GetData (uniqueID);
		if (null == teamlist)
		{
			return;
		}

		Debug.Log (string.Format ("{0} , {1}", teamType, teamlist.teamID));
		// The uniform list gives the home uniform at index 0 and the away uniform at index 1; a
		// missing entry leaves the team unchanged.
		int tIndex = isHome ? 0 : 1;
		TeamUniformData uniData = TeamUniformTBL.GetData (teamlist.teamUniform [tIndex]);
		if (null != uniData)
		{
			SetTeam (uniData);
		}
	}
}
