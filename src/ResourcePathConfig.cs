/*
 * Holds project asset paths as constants for loading resources. Folder paths end in "/", and a
 * file name is appended to them. Paths with no closing "/" name one asset, without an extension.
 */
using UnityEngine;

public static class ResourcePathConfig
{
	/// <summary>
	/// This is the root that the other paths start from.
	/// </summary>
	public const string g_PathLoadingTexture = "Assets/Resources/";

	// Photos: a path to which the photo's file name is appended.
	public const string g_PathPlayerPhotoTexture = "Assets/Resources/Image/PlayerPhoto/";
	public const string g_StaffPhotoTexture = "Assets/Resources/Image/StaffPhoto/";

	// Match models and their animator controllers.
	public const string g_PlayerBaseModelPath = "Assets/Resources/Battle/Player/PlayerBase";
	public const string g_JudgeAModelPath = "Assets/Resources/Battle/Judge/JudgeA/";
	public const string g_JudgeBModelPath = "Assets/Resources/Battle/Judge/JudgeB/";
	public const string g_AniCtrlAttackerR = "Assets/Resources/Battle/PlayerAnimator/PlayerAnimatorController_AttackerR";
	public const string g_AniCtrlAttackerL = "Assets/Resources/Battle/PlayerAnimator/PlayerAnimatorController_AttackerL";
	public const string g_AniCtrlJudge = "Assets/Resources/Battle/PlayerAnimator/PlayerAnimatorController_Judge";
	public const string g_AniCtrlJudgeCH = "Assets/Resources/Battle/PlayerAnimator/PlayerAnimatorController_JudgeCH";
	public const string g_AniCtrlDefender = "Assets/Resources/Battle/PlayerAnimator/PlayerAnimatorController_Defender";

	// Uniform parts: meshes, materials, textures, back numbers and special motions.
	public const string g_PartsMeshPath = "Assets/Resources/Battle/Parts/Mesh/";
	public const string g_PartsMaterialPath = "Assets/Resources/Battle/Parts/Material/";
	public const string g_PartsTexturePath = "Assets/Resources/Battle/Parts/Texture/";
	public const string g_BackNumberPath = "Assets/Resources/Battle/Parts/BackNumber/";
	public const string g_NameTexturePath = "Assets/Resources/Battle/Parts/NameTexture/";
	public const string g_SpecialMotionPath = "Assets/Resources/Battle/PlayerAnimator/SpecialMotion/";
}
