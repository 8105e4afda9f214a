namespace Match
{
	public static class ThrowCalculator
	{
	}
}
