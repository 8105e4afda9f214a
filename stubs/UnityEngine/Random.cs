// Stands in for Unity's engine API: UnityEngine.Random, a seeded pseudo-random source.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		// Float range includes max; int range excludes max (returns min when max <= min).
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

		public static float value { get { return (float)s_Random.NextDouble(); } }

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * Mathf.PI * 2f;
				float radius = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			}
		}
	}
}
