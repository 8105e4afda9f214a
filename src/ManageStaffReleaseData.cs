/// <summary>
/// 관리본부 직원 등급제한 테이블 데이터.
/// </summary>
public class ManageStaffReleaseData
{
	/// <summary>
	/// Grade bounds for a staff release row; whether they are inclusive is not set here.
	/// </summary>
	public int gradeMin;
	public int gradeMax;
	public int releaseReturn;
}
