namespace TordeNo.Menu
{
	public enum SyncState
	{
		UserPending,
		Failed,
		Synching,
		TimeUnknown,
		TimeFixed
	}
}
