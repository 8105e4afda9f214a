/// <summary>
/// One row of StadiumMaterialTBL: the material a stadium object takes for a shader and type, with
/// its four texture paths.
/// </summary>
public class StadiumMaterialData
{
	public string name;
	public string materialPath;
	public string shader;
	public int textureCount;
	public StadiumMaterialType type;
	public string[] texturePath;
}
