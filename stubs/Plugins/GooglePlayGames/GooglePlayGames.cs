// Stand-in for the Google Play Games plug-in and the Android games services it wraps (namespaces
// GooglePlayGames.*, Com.Google.Android.Gms.*). src keeps a few of its interfaces and enums, which
// only name these types in their signatures; none of their members is called, so the types are
// all that stand here.
namespace GooglePlayGames
{
	public class TokenClient
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
	}

	public enum CommonStatusCodes
	{
		Success = 0,
	}

	public enum ResponseStatus
	{
		Success = 1,
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class GoogleApiClient
	{
	}

	public class PendingResult<R> where R : Result
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
	{
		public Com.Google.Android.Gms.Common.Api.Status getStatus()
		{
			return new Com.Google.Android.Gms.Common.Api.Status();
		}

		public PlayerStats getPlayerStats()
		{
			return new PlayerStats();
		}
	}
}
