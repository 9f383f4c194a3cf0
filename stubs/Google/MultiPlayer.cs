// Stand-in for Google Play Games real-time multiplayer (Android.Gms.Games.MultiPlayer, .RealTime, .TurnBased):
// rooms never form and no invitation arrives (see GamesRealTimeMultiplayer).
using System.Collections.Generic;
using Android.OS;

namespace Android.Gms.Games.MultiPlayer
{
	public interface IInvitation
	{
		string InvitationId { get; }
	}

	public interface IParticipant
	{
		string ParticipantId { get; }
		string DisplayName { get; }
		bool IsConnectedToRoom { get; }
	}

	public interface IOnInvitationReceivedListener
	{
	}
}

namespace Android.Gms.Games.MultiPlayer.RealTime
{
	public interface IRoom
	{
		string RoomId { get; }
		IList<string> ParticipantIds { get; }
		IList<IParticipant> Participants { get; }
		string GetParticipantId(string playerId);
	}

	public interface IRoomUpdateListener
	{
		void OnRoomCreated(int statusCode, IRoom room);
		void OnJoinedRoom(int statusCode, IRoom room);
		void OnLeftRoom(int statusCode, string roomId);
	}

	public interface IRoomStatusUpdateListener
	{
	}

	public interface IRealTimeMessageReceivedListener
	{
	}

	public class RealTimeMessage
	{
		readonly byte[] data;

		public string SenderParticipantId { get; }

		public RealTimeMessage(string senderParticipantId, byte[] data)
		{
			SenderParticipantId = senderParticipantId;
			this.data = data;
		}

		public byte[] GetMessageData()
		{
			return data;
		}
	}

	public class RoomConfig
	{
		internal IRoomUpdateListener updateListener;

		/// <summary>
		/// exclusiveBitMask is ignored here; Play Games puts it in the criteria bundle too.
		/// </summary>
		public static Bundle CreateAutoMatchCriteria(int minAutoMatchPlayers, int maxAutoMatchPlayers, long exclusiveBitMask)
		{
			var b = new Bundle();
			b.PutInt("min_automatch_players", minAutoMatchPlayers);
			b.PutInt("max_automatch_players", maxAutoMatchPlayers);
			return b;
		}

		public static Builder InvokeBuilder(IRoomUpdateListener listener)
		{
			return new Builder(listener);
		}

		public class Builder
		{
			readonly RoomConfig config = new RoomConfig();

			internal Builder(IRoomUpdateListener listener)
			{
				config.updateListener = listener;
			}

			/// <summary>
			/// Message and room-status listeners are dropped here and never called back; Play Games
			/// calls them as messages and peers arrive.
			/// </summary>
			public Builder SetMessageReceivedListener(IRealTimeMessageReceivedListener listener)
			{
				return this;
			}

			public Builder SetRoomStatusUpdateListener(IRoomStatusUpdateListener listener)
			{
				return this;
			}

			public Builder SetAutoMatchCriteria(Bundle criteria)
			{
				return this;
			}

			public Builder SetInvitationIdToAccept(string invitationId)
			{
				return this;
			}

			public Builder AddPlayersToInvite(IList<string> playerIds)
			{
				return this;
			}

			public RoomConfig Build()
			{
				return config;
			}
		}
	}
}

namespace Android.Gms.Games.MultiPlayer.TurnBased
{
	//! The game's files only import this namespace; a namespace reaches them only through a type in it.
	static class ImportedOnly
	{
	}
}

namespace Com.Google.Android.Gms.Games
{
	//! The game's files only import this namespace (Xamarin's Java-named copy of Android.Gms.Games).
	static class ImportedOnly
	{
	}
}
