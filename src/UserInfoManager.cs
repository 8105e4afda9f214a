/// <summary>
/// Reaches the signed-in user's own data; the data itself is the global UserBase.
/// </summary>
public class UserInfoManager : Singleton<UserInfoManager>
{
	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
}
