/// <summary>
/// One shared instance of T for the whole app, made on first access to Inst and kept from then on.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T s_inst = null;

	public static T Inst
	{
		get
		{
			if (s_inst == null)
			{
				s_inst = new T();
			}
			return s_inst;
		}
	}
}
