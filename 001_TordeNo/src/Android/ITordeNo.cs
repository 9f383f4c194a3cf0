namespace TordeNo
{
	//! The game data sent with each report to the server (NetSend).
	public interface ITordeNo
	{
		int gameId { get; }
		int gameVersion { get; }
		string gameExtendedVersion { get; }
		string platformName { get; }
		string osVersion { get; }
		int sessions { get; }
	}
}
