/// <summary>
/// Mesh attribute codes run from 0 to 9, and Max is 10, one past the last attribute.
/// </summary>
public enum MeshAttribute
{
	NN_Normal = 0,
	IR_WireMesh = 1,
	HD_Cement = 2,
	FS_Fence = 3,
	WB_Web = 4,
	MD_Mound = 5,
	HR_HomerunChecker = 6,
	HD_Stand = 7,
	OT_Stadium = 8,
	TG_Target = 9,
	Max = 10,
}
