/*
 * Drives one player model for a viewer. Initialize builds the model once and looks up the player,
 * parts and uniform rows. It then preloads their assets into a ResourceCacheManager and wraps the
 * model in a Match.Player that shares that cache. Equipped parts are tracked in two lists:
 * defaults taken from the data rows, and parts changed afterwards. ResetParts uses them to undo
 * changes, and Destroy uses them to remove everything. Each equipment change ends in
 * ShowEquipRole, which refreshes the visible parts. ReplaceAnimator maps clips from another
 * controller onto override slots by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerViewer : MonoBehaviour
{

    /// <summary>
    /// Created by Initialize when null and reused on later calls; LoadPlayer hands the same
    /// instance to player.parts.partsMgr, and Destroy tears it down.
    /// </summary>
    public ResourceCacheManager resourceMgr
    {
        get;
        set;
    }
    public GameObject model;
    public Animator animator;
    public AnimatorOverrideController myOverrideController;

    /// <summary>
    /// Default parts come from the player's attack and defense equipment plus the uniform's shoes
    /// and undershirts. ResetParts re-equips these; Destroy deletes them.
    /// </summary>
    private List<int> listDefaultEquipItem;
    /// <summary>
    /// Parts equipped through ChangeParts with isDefault false; ResetParts deletes them and empties
    /// the list, and Destroy deletes them too.
    /// </summary>
    private List<int> listChangeEuipItem;

    /// <summary>
    /// Chosen by ReplaceAnimator from the two objects below according to handedness; those objects
    /// are filled by SetDefault_Test_Parts, so that call has to come first.
    /// </summary>
    public GameObject throwHand;
    public GameObject throwHandObject_R;
    public GameObject throwHandObject_L;
    /// <summary>
    /// Stored by SetDefaultPosition and restored by ResetPosition and ResetModelTransform.
    /// </summary>
    private Vector3 defaultPos;
    private float modelY;

    public Vector3 defaultRot;
    public Match.Player player
    {
        get;
        private set;
    }
    public PlayerData playerData
    {
        get;
        private set;
    }
    public PlayerPartsData partsData
    {
        get;
        private set;
    }
    public TeamUniformData uniformData
    {
        get;
        private set;
    }
    public E_PLAYER_POSITION currPosition
    {
        get;
        private set;
    }

    public void Update()
    {
        UpdateModelCamera();
    }

    /// <summary>
    /// Expects Initialize to have returned true, since it dereferences player, both lists and
    /// resourceMgr. Every default and changed part is removed from the player first, then the model
    /// is destroyed immediately and the cache released.
    /// </summary>
    public void Destroy()
    {
        for (int a = 0; a < listDefaultEquipItem.Count; a++)
        {
            player.parts.DeleteParts(listDefaultEquipItem[a]);
        }

        for (int a = 0; a < listChangeEuipItem.Count; a++)
        {
            player.parts.DeleteParts(listChangeEuipItem[a]);
        }

        listDefaultEquipItem.Clear();
        listChangeEuipItem.Clear();

        animator = null;
        GameObject.DestroyImmediate(model);
        resourceMgr.Destroy();
    }
    public bool Initialize(int playerID, int uniformID)
    {
        // The model is instantiated and given the idle controller only once, so repeated
        // Initialize calls reuse it and only refresh the data, parts and player.
        if (model == null)
        {
            model = (GameObject)GameObject.Instantiate(AssetLoader.LoadAsset<GameObject>(ResourcePathConfig.g_PlayerBaseModelPath));
            SetAnimator("Battle/StreamingAssets/PlayerAnimator/PlayerAnimatorController_Idle.unity3d/PlayerAnimatorController_Idle");

            model.transform.parent = transform;
            model.transform.localScale = Vector3.one;
            model.layer = gameObject.layer;
        }

        if (listDefaultEquipItem == null)
        {
            listDefaultEquipItem = new List<int>();
        }
        if (listChangeEuipItem == null)
        {
            listChangeEuipItem = new List<int>();
        }

        listDefaultEquipItem.Clear();
        listChangeEuipItem.Clear();

        playerData = PlayerTBL.GetData(playerID);
        if (playerData != null)
        {
            partsData = PlayerPartsTBL.GetData(playerData.partsID);
        }
        uniformData = TeamUniformTBL.GetData(uniformID);

        // Returning here happens before the cache is created and before LoadPlayer runs, so player
        // stays unset after a failed lookup while the model already exists.
        if (playerData == null || uniformData == null || partsData == null)
        {
            return false;
        }

        if (resourceMgr == null)
        {
            resourceMgr = new ResourceCacheManager();
        }

        // Order matters: the uniform, name texture and both default part sets are queued, then
        // LoadParts loads them before SetDefaultParts records the ids and LoadPlayer builds the
        // player over the loaded parts. The body-type flag is true only when nBodyType is 0.
        resourceMgr.Initialize_Viewer();
        resourceMgr.PreLoadUniform(uniformData);

        resourceMgr.PreLoadNameTexture(uniformData, partsData.szNameTexture);
        resourceMgr.PreLoadPlayerDefaultParts(partsData.nBodyType == 0, partsData.nAtkEquip);
        resourceMgr.PreLoadPlayerDefaultParts(partsData.nBodyType == 0, partsData.nDefEquip);

        resourceMgr.LoadParts();
        SetDefaultParts();

        resourceMgr.LoadBackNumber(uniformID);
        LoadPlayer();

        return true;
    }
    private bool LoadPlayer()
    {
        if (model == null)
            return false;

        // A new Match.Player is created on every call, and its parts object is given the viewer's
        // cache so parts load from the assets preloaded in Initialize.
        player = new Match.Player(new PlayerBase(playerData.playerID, playerData), true);
        if (player.parts == null)
        {
            player.parts = new PlayerParts();
        }
        player.parts.partsMgr = resourceMgr;

        LoadPlayer(playerData.playerID);

        return true;
    }
    public bool LoadPlayer(int playerID)
    {
        // The position comes from the player's main position, mapped by GetPlayerPosition, and the
        // same value becomes currPosition, which every later ShowEquipRole call uses.
        player.Initialize(model, GetPlayerPosition((PlayerPosition)playerData.mainPosition), true, uniformData.nTeamID);
        currPosition = GetPlayerPosition((PlayerPosition)playerData.mainPosition);

        ResetModelTransform();

        return true;
    }
    public void Reset()
    {
        ResetModelTransform();
        ResetParts();
    }
    /// <summary>
    /// Maps any pitcher kind (P, SP, RP, CP) to ePP_P and every other position to ePP_BATTER, so a
    /// catcher or fielder row shows as a batter.
    /// </summary>
    private E_PLAYER_POSITION GetPlayerPosition(PlayerPosition position)
    {
        switch (position)
        {
            case PlayerPosition.P:
            case PlayerPosition.SP:
            case PlayerPosition.RP:
            case PlayerPosition.CP:
                return E_PLAYER_POSITION.ePP_P;
            default:
                break;
        }

        return E_PLAYER_POSITION.ePP_BATTER;
    }

    public void SetPosition(Vector3 pos)
    {
        player.SetPosition(pos, false, false);
    }
    /// <summary>
    /// Unlike SetPosition, this also stores the position so ResetPosition and ResetModelTransform
    /// can return to it.
    /// </summary>
    public void SetDefaultPosition(Vector3 pos)
    {
        defaultPos = pos;
        player.SetPosition(pos, false, false);
    }
    /// <summary>
    /// Rotates model directly, whereas ResetModelTransform applies defaultRot to
    /// player.playerObject.
    /// </summary>
    public void SetDefaultRotation(Vector3 rot)
    {
        defaultRot = rot;
        model.transform.rotation = Quaternion.Euler(defaultRot);
    }
    public void SetParent(Transform tmParent)
    {
        player.playerObject.transform.parent = tmParent;
    }
    public void SetScale(Vector3 scale)
    {
        player.playerObject.transform.localScale = scale;
    }

    public void ResetPosition()
    {
        player.SetPosition(defaultPos, false, false);
    }
    public void ResetRotation()
    {
        model.transform.rotation = Quaternion.Euler(defaultRot);
    }

    /// <summary>
    /// Returns false if the asset is missing or is not a RuntimeAnimatorController; otherwise it
    /// reuses the model's Animator or adds one, so repeated calls never stack components.
    /// </summary>
    public bool SetAnimator(string szPath)
    {
        RuntimeAnimatorController aniControl;
        UnityEngine.Object loadTemp = AssetLoader.LoadAsset<UnityEngine.Object>(szPath);
        if (loadTemp == null)
        {
            return false;
        }

        aniControl = loadTemp as RuntimeAnimatorController;
        if (aniControl == null)
        {
            return false;
        }

        animator = model.GetComponent<Animator>();
        if (animator == null)
        {
            animator = model.AddComponent<Animator>();
        }

        animator.runtimeAnimatorController = aniControl;

        return true;
    }
    /// <summary>
    /// Non-batter positions get a handedness suffix from player.isLeftHand. For example, param "X"
    /// becomes "XL" for a left-handed pitcher and "XR" for a right-handed one, while a batter keeps
    /// "X".
    /// </summary>
    public void SetAnimatorParameter(E_PLAYER_POSITION position, string param)
    {
        string szParam = param;

        if (position != E_PLAYER_POSITION.ePP_BATTER)
        {
            szParam += player.isLeftHand == false ? "R" : "L";
        }

        player.parameter.SetParameterTRIGGER(szParam, false, 0);
    }
    /// <summary>
    /// Reads the clips of another controller and writes each matching one into override slots of
    /// the player's controller. Pitcher mode first sets t_iMoundType from the clip names: it stays
    /// 0 with no mound idle clips, becomes 1 with only Idle_Mound_R, and becomes 2 with only
    /// Idle_Mound_L. With one clip of each kind it returns to 0.
    /// </summary>
    public void ReplaceAnimator(string path, string name, bool bLeft, bool bBatter)
    {
        int t_iMoundType = 0;

        RuntimeAnimatorController aniOrigin = AssetLoader.LoadAsset<RuntimeAnimatorController>(path, name);
        if (aniOrigin == null)
        {
            return;
        }

        var anis = aniOrigin.animationClips;

        // The second loop runs after the first, so its toggle sees the final R result. For
        // example, R present plus one L clip gives 1 then 0; a second L clip would then move it on
        // to 2.
        if (bBatter == false)
        {
            for (int a = 0; a < anis.Length; a++)
            {
                if (anis[a].name.Contains("Idle_Mound_R"))
                {
                    t_iMoundType = 1;
                }
            }
            for (int a = 0; a < anis.Length; a++)
            {
                if (anis[a].name.Contains("Idle_Mound_L"))
                {
                    t_iMoundType = t_iMoundType == 1 ? 0 : 2;
                }
            }
        }

        throwHand = bLeft ? throwHandObject_L : throwHandObject_R;

        for (int a = 0; a < anis.Length; a++)
        {
            var ani = anis[a];

            if (bBatter)
            {
                if (bLeft)
                {
                    // Left batters only consider clips whose names contain Player_Batter, while
                    // right batters consider every clip except mound idles. Because the branches
                    // are else-if, each clip fills at most one slot here.
                    if (ani.name.Contains("Player_Batter"))
                    {
                        if (ani.name.Contains("Player_Batter_RunA_L"))
                        {
                            ReplaceAnimationClip("Player_Batter_Run_L", ani);
                        }
                        else if (ani.name.Contains("Idle_C_LR"))
                        {
                            ReplaceAnimationClip("Player_idle", ani);
                        }
                        else if (ani.name.Contains("Player_Batter_RunB_L"))
                        {
                            ReplaceAnimationClip("Player_Batter_RunAR_L", ani);
                        }
                    }
                }
                else
                {
                    if (ani.name.Contains("Idle_Mound") == false)
                    {
                        if (ani.name.Contains("Player_Batter_RunA_R"))
                        {
                            ReplaceAnimationClip("Player_Batter_Run_R", ani);
                        }
                        else if (ani.name.Contains("Idle_C_LR"))
                        {
                            ReplaceAnimationClip("PlayerBatter_idle_C", ani);
                        }
                        else if (ani.name.Contains("Player_Batter_RunB_R"))
                        {
                            ReplaceAnimationClip("Player_Batter_RunAR_R", ani);
                        }
                    }
                }
            }
            else
            {
                // Each mound type uses its own name tests. In types 1 and 2 a single clip fills
                // two slots at once, such as a Fielding_Ov clip used for both the handed and
                // shared fielding slots.
                if (t_iMoundType == 0)
                {
                    if (bLeft)
                    {
                        if (ani.name.Contains("Idle_Mound_R"))
                        {
                            ReplaceAnimationClip("Player_idleBL_Mound_L", ani);
                        }
                        else if (ani.name.Contains("IdleL"))
                        {
                            ReplaceAnimationClip("Player_idleBL", ani);
                        }
                        else if (ani.name.Contains("A_Run_L"))
                        {
                            ReplaceAnimationClip("Player_A_Run_L", ani);
                        }
                        else if (ani.name.Contains("AR_Run_L"))
                        {
                            ReplaceAnimationClip("Player_AR_Run_L", ani);
                        }
                    }
                    else
                    {
                        if (ani.name.Contains("Idle_Mound_R"))
                        {
                            ReplaceAnimationClip("Player_idleBR_Mound_R", ani);
                        }
                        else if (ani.name.Contains("IdleR"))
                        {
                            ReplaceAnimationClip("Player_idleBR", ani);
                        }
                        else if (ani.name.Contains("A_Run_R"))
                        {
                            ReplaceAnimationClip("Player_A_Run_R", ani);
                        }
                        else if (ani.name.Contains("AR_Run_R"))
                        {
                            ReplaceAnimationClip("Player_AR_Run_R", ani);
                        }
                    }
                }
                else if (t_iMoundType == 1)
                {
                    if (ani.name.Contains("Fielding_Ov"))
                    {
                        if (bLeft)
                        {
                            ReplaceAnimationClip("Player_Fielding_Ov_L", ani);
                            ReplaceAnimationClip("Player_Fielding_LeftFly", ani);
                        }
                        else
                        {
                            ReplaceAnimationClip("Player_Fielding_Ov_R", ani);
                            ReplaceAnimationClip("Player_Fielding_Ov", ani);
                        }
                    }
                    else if (ani.name.Contains("Player_D"))
                    {
                        if (bLeft)
                        {
                            ReplaceAnimationClip("Player_A_Run_L", ani);
                            ReplaceAnimationClip("Player_Fielding_Dive_L", ani);
                        }
                        else
                        {
                            ReplaceAnimationClip("Player_A_Run_R", ani);
                            ReplaceAnimationClip("Player_Fielding_Dive_R", ani);
                        }
                    }
                }
                else if (t_iMoundType == 2)
                {
                    if (ani.name.Contains("Player_Back"))
                    {
                        if (bLeft)
                        {
                            ReplaceAnimationClip("Player_SD_Back_Foot_backL", ani);
                            ReplaceAnimationClip("Player_SD_Back_Foot_back", ani);
                        }
                        else
                        {
                            ReplaceAnimationClip("Player_SD_Back_Foot_backR", ani);
                            ReplaceAnimationClip("Player_Fielding_LeftStep", ani);
                        }
                    }
                    else if (ani.name.Contains("Fielding_G_Slide"))
                    {
                        if (bLeft)
                        {
                            ReplaceAnimationClip("Player_Fielding_G_Slide_L", ani);
                            ReplaceAnimationClip("Player_Fielding_Dive", ani);
                        }
                        else
                        {
                            ReplaceAnimationClip("Player_Fielding_G_Slide", ani);
                            ReplaceAnimationClip("Player_Fielding_Top", ani);
                        }
                    }
                }

                // This block runs for every mound type after the branch above, so a clip can also
                // land in a knock-back or pitcher-receive slot. For example, a left clip named
                // with Fielding_Ov_L in type 1 fills three slots.
                if (bLeft)
                {
                    if (ani.name.Contains("Nack_KnockBack_FrontHit_L"))
                    {
                        ReplaceAnimationClip("Player_Common_Nack_StiffBack_L", ani);
                    }
                    else if (ani.name.Contains("Fielding_Ov_L"))
                    {
                        ReplaceAnimationClip("Player_Fielding_Pitcher_Ov", ani);
                    }
                }
                else
                {
                    if (ani.name.Contains("Nack_KnockBack_FrontHit"))
                    {
                        ReplaceAnimationClip("Player_Common_Nack_StiffBack", ani);
                    }
                    else if (ani.name.Contains("Fielding_Ov_R"))
                    {
                        ReplaceAnimationClip("Player_Receive_Ov", ani);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The slot is looked up by source clip name on the player's override controller, not on this
    /// component's field. The Animator is rebound after each assignment, so ReplaceAnimator rebinds
    /// once per replaced slot.
    /// </summary>
    public void ReplaceAnimationClip(string szSrcClip, AnimationClip aniReplaceClip)
    {
        player.myOverrideController[szSrcClip] = aniReplaceClip;
        animator.Rebind();
    }

    /// <summary>
    /// Safe to call before LoadPlayer, because it does nothing until the player object exists.
    /// </summary>
    public void ResetModelTransform()
    {
        if (player != null && player.playerObject != null)
        {
            player.playerObject.transform.rotation = Quaternion.Euler(defaultRot);
            player.playerObject.transform.position = defaultPos;
        }
    }

    private void UpdateModelCamera()
    {
    }

    private void SetDefaultParts()
    {
        // Attack ids of -1 mark empty slots and are skipped. An id is added only when BinarySearch
        // returns a negative value, meaning it was not found in the list.
        for (int a = 0; a < partsData.nAtkEquip.Length; a++)
        {
            if (partsData.nAtkEquip[a] == -1)
                continue;

            if (0 > listDefaultEquipItem.BinarySearch(partsData.nAtkEquip[a]))
            {
                listDefaultEquipItem.Add(partsData.nAtkEquip[a]);
            }
        }
        // Uniform slots with -1 are skipped. These four entries are the ones SetUniform later
        // swaps out.
        if (uniformData.nShoes != -1)
        {
            listDefaultEquipItem.Add(uniformData.nShoes);
        }

        if (uniformData.nUnderShirtLongL != -1)
        {
            listDefaultEquipItem.Add(uniformData.nUnderShirtLongL);
        }
        if (uniformData.nUnderShirtLongR != -1)
        {
            listDefaultEquipItem.Add(uniformData.nUnderShirtLongR);
        }
        if (uniformData.nUnderShirtHalf != -1)
        {
            listDefaultEquipItem.Add(uniformData.nUnderShirtHalf);
        }
        for (int a = 0; a < partsData.nDefEquip.Length; a++)
        {
            if (partsData.nDefEquip[a] != -1)
            {
                if (0 > listDefaultEquipItem.BinarySearch(partsData.nDefEquip[a]))
                {
                    listDefaultEquipItem.Add(partsData.nDefEquip[a]);
                }
            }
        }
    }

    /// <summary>
    /// Only pitcher mode does anything. It equips two fixed parts as changed parts, then looks
    /// under the model's direct child Bip001 for transforms named Throw_R and Throw_L to use as
    /// throw-hand anchors.
    /// </summary>
    public void SetDefault_Test_Parts(bool bLeft, bool bBatter)
    {
        if (bBatter == false)
        {
            ChangeParts(30600001, false);

            ChangeParts(30700001, false);
            Transform t_Transform = model.transform.Find("Bip001");
            if (t_Transform != null)
            {
                GameObject t_BipGame = t_Transform.gameObject;
                if (t_BipGame != null)
                {
                    // GetComponentsInChildren also returns Bip001's own Transform and searches
                    // every depth below it. If several transforms share a name, the last one found
                    // wins.
                    Transform[] t_temps = t_BipGame.GetComponentsInChildren<Transform>();

                    foreach (Transform drand in t_temps)
                    {
                        if (drand.name.Equals("Throw_R"))
                        {
                            throwHandObject_R = drand.gameObject;
                        }
                        if (drand.name.Equals("Throw_L"))
                        {
                            throwHandObject_L = drand.gameObject;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The player's role is switched to the requested position only long enough for
    /// ActivePlayerRoleParts to show that role's parts, then restored. The player's logical role
    /// stays the same, while currPosition records what is on screen.
    /// </summary>
    public void ShowEquipRole(E_PLAYER_POSITION position)
    {
        ResetModelTransform();

        E_PLAYER_POSITION r_oldPosition = player.playerRole;
        player.playerRole = position;
        player.parts.ActivePlayerRoleParts(true);

        currPosition = player.playerRole;
        player.playerRole = r_oldPosition;
    }


    /// <summary>
    /// Non-default ids are recorded so ResetParts and Destroy can remove them. Default ids, passed
    /// from AddHaveEquipParts, are left out because they already live in the default list. Both
    /// cases refresh the visible parts for currPosition.
    /// </summary>
    public bool ChangeParts(int partsID, bool isDefault = false)
    {
        if (isDefault == false)
        {
            if (0 > listChangeEuipItem.BinarySearch(partsID))
            {
                listChangeEuipItem.Add(partsID);
            }
        }
        player.parts.EquipParts(partsID);

        ShowEquipRole(currPosition);

        return false;
    }
    /// <summary>
    /// List.Remove drops only the first matching entry and does nothing when the id was never
    /// recorded.
    /// </summary>
    public void DeleteParts(int partsID)
    {
        player.parts.DeleteParts(partsID);
        listChangeEuipItem.Remove(partsID);
    }
    /// <summary>
    /// Changed parts are deleted before the defaults are re-equipped. The view then ends with only
    /// the default set, shown for currPosition.
    /// </summary>
    public void ResetParts()
    {
        for (int a = 0; a < listChangeEuipItem.Count; a++)
        {
            player.parts.DeleteParts(listChangeEuipItem[a]);
        }

        listChangeEuipItem.Clear();

        for (int b = 0; b < listDefaultEquipItem.Count; b++)
        {
            player.parts.EquipParts(listDefaultEquipItem[b]);
        }

        ShowEquipRole(currPosition);
    }
    /// <summary>
    /// Adding the id to the default list first makes it survive later ResetParts calls. Passing
    /// isDefault true keeps it out of the changed list.
    /// </summary>
    public void AddHaveEquipParts(int partsID)
    {
        if (0 > listDefaultEquipItem.BinarySearch(partsID))
        {
            listDefaultEquipItem.Add(partsID);

            ChangeParts(partsID, true);
        }
    }
    /// <summary>
    /// An unknown uniform id returns with nothing changed. Otherwise the new row replaces
    /// uniformData before its assets are loaded.
    /// </summary>
    public void SetUniform(int uniformID)
    {
        TeamUniformData t_TeamUniformData = TeamUniformTBL.GetData(uniformID);
        if (t_TeamUniformData == null)
        {
            return;
        }
        // The old uniform's slots leave the default list and the new one's take their place.
        foreach (int id in new int[] { uniformData.nShoes, uniformData.nUnderShirtLongL, uniformData.nUnderShirtLongR, uniformData.nUnderShirtHalf })
            listDefaultEquipItem.Remove(id);
        uniformData = t_TeamUniformData;
        foreach (int id in new int[] { uniformData.nShoes, uniformData.nUnderShirtLongL, uniformData.nUnderShirtLongR, uniformData.nUnderShirtHalf })
            if (id != -1) listDefaultEquipItem.Add(id);

        // Each non -1 slot of the new uniform is loaded into the cache by id. Only shoes and
        // undershirts enter the default list; caps, helmets, bodies, pants and the C-prefixed
        // slots are only loaded here and then passed on through SetTeamEquip.
        if (uniformData.nUnderShirtLongL != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nUnderShirtLongL);
        }
        if (uniformData.nUnderShirtLongR != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nUnderShirtLongR);
        }
        if (uniformData.nUnderShirtHalf != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nUnderShirtHalf);
        }
        if (uniformData.nCap1 != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nCap1);
        }
        if (uniformData.nCap2 != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nCap2);
        }
        if (uniformData.nHelmetR != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nHelmetR);
        }
        if (uniformData.nHelmetL != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nHelmetL);
        }
        if (uniformData.nBody != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nBody);
        }
        if (uniformData.nBodyFat != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nBodyFat);
        }
        if (uniformData.nPants != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nPants);
        }
        if (uniformData.nPantsFat != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nPantsFat);
        }
        if (uniformData.nPantsShort != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nPantsShort);
        }
        if (uniformData.nPantsShortFat != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nPantsShortFat);
        }
        if (uniformData.nShoes != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nShoes);
        }
        if (uniformData.nCBody != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nCBody);
        }
        if (uniformData.nCFoot != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nCFoot);
        }
        if (uniformData.nCHelmet != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nCHelmet);
        }
        if (uniformData.nCGlove != -1)
        {
            resourceMgr.LoadParts_PartsID(uniformData.nCGlove);
        }

        // The name texture keeps the player's own texture name but uses the new uniform, and the
        // back number is reloaded for the new uniform id before the team equipment is applied.
        resourceMgr.PreLoadNameTexture(uniformData, partsData.szNameTexture);

        resourceMgr.LoadBackNumber(uniformID);

        player.parts.SetTeamEquip(uniformData);

        ShowEquipRole(currPosition);
    }
}
