/// <summary>
/// Holds one rank's signature look, which can't be changed after construction: the rank, four
/// colour enum values for sign, edge, shadow and effect, and an effect name string. The constructor
/// sets them all, taking its arguments in the table's column order.
/// </summary>
public class SignatureColorData	//색상 데이터
{
	public readonly int rank;
	public readonly ContentsColorData.Color_Signature color_Sign;
	public readonly ContentsColorData.Color_Signature color_Edge;
	public readonly ContentsColorData.Color_Signature color_Shadow;
	public readonly ContentsColorData.Color_Signature color_Effect;
	public readonly string go_Eff_Name;
	
	public SignatureColorData(int rank,
							ContentsColorData.Color_Signature color_Sign,
							ContentsColorData.Color_Signature color_Edge,
							ContentsColorData.Color_Signature color_Shadow,
							ContentsColorData.Color_Signature color_Effect,
							string go_Eff_Name)
	{
		this.rank = rank;
		this.color_Sign = color_Sign;
		this.color_Edge = color_Edge;
		this.color_Shadow = color_Shadow;
		this.color_Effect = color_Effect;
		this.go_Eff_Name = go_Eff_Name;
	}
}
