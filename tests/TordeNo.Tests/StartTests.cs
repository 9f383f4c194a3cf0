using Snippets;
using TordeNo.Menu;
using Xunit;

namespace TordeNo.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartChainLoadsAndShowsMainMenuThenStoresConfig()
		{
			ProgramRun.clearStorage();
			bool sawLoading = false;
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() is MenuPopups,
				step: () => sawLoading |= g.status == FSMStatus.FSM_LOAD_P2));
			Assert.True(sawLoading);
			Assert.Equal(1, g.cfg.sessions);
			Assert.True(g.cfg.askedUpDown);

			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() is MenuMain));
			Assert.Equal(2, g.cfg.sessions);
			Assert.True(g.cfg.askedUpDown);
		}
	}
}
