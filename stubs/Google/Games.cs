// Stand-in for Google Play Games services (Android.Gms.Games): one local player; achievements and
// leaderboards keep what they are sent in memory (GamesClass.Achievements / GamesClass.Leaderboards).
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Games.Achievement;
using Android.Gms.Games.LeaderBoard;
using Android.Gms.Games.MultiPlayer;
using Android.Gms.Games.MultiPlayer.RealTime;

namespace Android.Gms.Games
{
	public static class GamesClass
	{
		public static readonly Api API = new Api();
		public static readonly Scope ScopeGames = new Scope();
		public static readonly GamesAchievements Achievements = new GamesAchievements();
		public static readonly GamesLeaderboards Leaderboards = new GamesLeaderboards();
		public static readonly GamesPlayers Players = new GamesPlayers();
		public static readonly GamesInvitations Invitations = new GamesInvitations();
		public static readonly GamesRealTimeMultiplayer RealTimeMultiplayer = new GamesRealTimeMultiplayer();

		public class GamesOptions : Api.IApiOptionsHasOptions
		{
			public static Builder InvokeBuilder()
			{
				return new Builder();
			}

			public class Builder
			{
				public Builder SetShowConnectingPopup(bool show, int gravity)
				{
					return this;
				}

				public GamesOptions Build()
				{
					return new GamesOptions();
				}
			}
		}
	}

	public static class GamesStatusCodes
	{
		public const int StatusOk = 0;
		public const int StatusRealTimeConnectionFailed = 7000;
	}

	public interface IPlayer
	{
		string PlayerId { get; }
	}

	public class GamesPlayers
	{
		class LocalPlayer : IPlayer
		{
			public string PlayerId => "local_player";
		}

		readonly IPlayer local = new LocalPlayer();

		public IPlayer GetCurrentPlayer(IGoogleApiClient client)
		{
			return local;
		}

		public string GetCurrentPlayerId(IGoogleApiClient client)
		{
			return local.PlayerId;
		}
	}

	//! Answer of the achievement and leaderboard calls.
	class GamesResult : IAchievementsUpdateAchievementResult, ILeaderboardsSubmitScoreResult, ILeaderboardsLoadPlayerScoreResult
	{
		public Statuses Status { get; } = new Statuses(GamesStatusCodes.StatusOk);
		public LeaderboardScore Score { get; set; }
	}

	public class GamesAchievements
	{
		//! Ids of the achievements unlocked, and the steps last set for each achievement.
		public readonly HashSet<string> unlocked = new HashSet<string>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();

		public PendingResult UnlockImmediate(IGoogleApiClient client, string id)
		{
			if(!client.IsConnected)
				throw new System.InvalidOperationException("GoogleApiClient is not connected yet.");
			lock(this)
				unlocked.Add(id);
			return new PendingResult(new GamesResult());
		}

		public void SetSteps(IGoogleApiClient client, string id, int numSteps)
		{
			if(!client.IsConnected)
				throw new System.InvalidOperationException("GoogleApiClient is not connected yet.");
			lock(this)
				steps[id] = numSteps;
		}

		public Intent GetAchievementsIntent(IGoogleApiClient client)
		{
			// An empty intent here; Play Games returns one that opens its achievements screen.
			return new Intent();
		}
	}

	public class GamesLeaderboards
	{
		//! Every score submitted, by leaderboard id, in the order sent.
		public readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

		public PendingResult SubmitScoreImmediate(IGoogleApiClient client, string id, long score)
		{
			if(!client.IsConnected)
				throw new System.InvalidOperationException("GoogleApiClient is not connected yet.");
			lock(this)
			{
				if(!scores.TryGetValue(id, out var list))
					scores[id] = list = new List<long>();
				list.Add(score);
			}
			return new PendingResult(new GamesResult());
		}

		//! The local player is alone on every board: rank 1 once a score was sent, no score before.
		public PendingResult LoadCurrentPlayerLeaderboardScore(IGoogleApiClient client, string id, int timeSpan, int collection)
		{
			lock(this)
			{
				var result = new GamesResult();
				if(scores.ContainsKey(id))
					result.Score = new LeaderboardScore("1");
				return new PendingResult(result);
			}
		}

		/// <summary>
		/// These give empty intents here; Play Games returns ones that open its leaderboard
		/// screens.
		/// </summary>
		public Intent GetAllLeaderboardsIntent(IGoogleApiClient client)
		{
			return new Intent();
		}

		public Intent GetLeaderboardIntent(IGoogleApiClient client, string id)
		{
			return new Intent();
		}
	}

	//! No invitation ever arrives.
	public class GamesInvitations
	{
		public void RegisterInvitationListener(IGoogleApiClient client, IOnInvitationReceivedListener listener)
		{
		}
	}

	//! No peer is ever found: creating or joining a room calls back the room-update listener with a failure.
	public class GamesRealTimeMultiplayer
	{
		public void Create(IGoogleApiClient client, RoomConfig config)
		{
			config.updateListener.OnRoomCreated(GamesStatusCodes.StatusRealTimeConnectionFailed, null);
		}

		public void Join(IGoogleApiClient client, RoomConfig config)
		{
			config.updateListener.OnJoinedRoom(GamesStatusCodes.StatusRealTimeConnectionFailed, null);
		}

		public void Leave(IGoogleApiClient client, IRoomUpdateListener listener, string roomId)
		{
			listener.OnLeftRoom(GamesStatusCodes.StatusOk, roomId);
		}

		public Intent GetSelectOpponentsIntent(IGoogleApiClient client, int minPlayers, int maxPlayers)
		{
			// Empty here; Play Games returns an intent that opens its opponent picker.
			return new Intent();
		}

		public Intent GetWaitingRoomIntent(IGoogleApiClient client, IRoom room, int minParticipantsToStart)
		{
			return new Intent();
		}

		/// <summary>
		/// Nothing is sent and the callback is never called; Play Games reports to it whether each
		/// reliable message was delivered.
		/// </summary>
		public void SendReliableMessage(IGoogleApiClient client, object callback, byte[] messageData, string roomId, string recipientParticipantId)
		{
		}

		public void SendUnreliableMessageToOthers(IGoogleApiClient client, byte[] messageData, string roomId)
		{
		}
	}
}

namespace Android.Gms.Games.Achievement
{
	public interface IAchievementsUpdateAchievementResult : IResult
	{
	}
}

namespace Android.Gms.Games.LeaderBoard
{
	public static class LeaderboardVariant
	{
		public const int CollectionPublic = 0;
		public const int CollectionSocial = 1;
	}

	public class LeaderboardScore
	{
		public string DisplayRank { get; }

		public LeaderboardScore(string displayRank)
		{
			DisplayRank = displayRank;
		}
	}

	public interface ILeaderboardsSubmitScoreResult : IResult
	{
	}

	public interface ILeaderboardsLoadPlayerScoreResult : IResult
	{
		LeaderboardScore Score { get; }
	}
}
