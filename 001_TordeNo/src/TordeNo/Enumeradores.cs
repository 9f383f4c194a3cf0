/*
 * Lists the game's state-machine phases, the two node interpolation modes, and the stop-or-go
 * behaviours.
 */
namespace TordeNo
{
	public enum FSMStatus
	{
		FSM_INITIALIZE,
		FSM_LOAD_P1,
		FSM_LOAD_P2,
		FSM_LOAD_END,
		FSM_MENU,
		FSM_PLAYING
	}

	public enum NodeInterpolationMode
	{
		Linear,
		Catmull
	}

	enum StopOrGo
	{
		Continue,
		Stop,
		StopIfEnemies,
		WaitSwitch,
		LinkToPath,
		StopAlwaysNoContinueIfEnemies
	}
}
