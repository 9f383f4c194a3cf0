/*
 * Drives the menus through whole program runs to check that options are applied, stored and
 * restored. Each test gives run a list of steps. run feeds them one per frame while the game is in
 * its menus. A step stays at the head of the queue until it returns true, so a wait such as at<T>,
 * or a pick of an option not yet on screen, simply repeats on later frames. Steps click options by
 * forcing the menu's next choice, set the back flag, or inject touches and keys through non-public
 * members of the XNA input classes, found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Gms.Games;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Snippets;
using TordeNo.Menu;
using Xunit;

namespace TordeNo.Tests
{
	public class OptionsTests
	{
		//! Runs the program from its start; once a frame in the menus, does the first step left and drops it once it returns true;
		//! until() is asked from the frame after the last step.
		static bool run(Func<bool> until, params Func<bool>[] steps)
		{
			// The extra always-true step means until() is first asked on the frame after the last
			// real step, once the queue is empty.
			var left = new Queue<Func<bool>>(steps.Append(() => true));
			int frame = -1;
			bool reached = ProgramRun.run(() => left.Count == 0 && until(), 60, () =>
			{
				// Skips frames outside the menus, and also a second call within one game frame,
				// seen from totalMilis not having changed; the watcher in ProgramRun queues a call
				// every 20 ms, which can be more often than the game updates.
				if (left.Count == 0 || g.status != FSMStatus.FSM_MENU || frame == g.tordeNoTime.totalMilis)
					return;
				frame = g.tordeNoTime.totalMilis;
				// A step that returns false is tried again on the next frame.
				if (left.Peek()())
					left.Dequeue();
			});
			return reached;
		}

		//! A click on the menu's option once it is on screen.
		static Func<bool> pick(string option)
		{
			return () =>
			{
				// Returns false until the option exists, so the step waits for the menu to show
				// it.
				if (!MenuGenerator.optionExists(option))
					return false;
				MenuGenerator.setForcedNextOptionIfAvailable(option);
				return true;
			};
		}

		/// <summary>
		/// An assignment's value is the value assigned, here true, so this step finishes at once.
		/// </summary>
		static readonly Func<bool> back = () => g.backPressed = true;
		static Func<bool> at<T>() => () => g.menuManager.getCurrentMenu() is T;
		static Func<bool> act(Action a) => () => { a(); return true; };

		//! A new install's first run: answers the up/down question, then picks the options from the main menu.
		static Func<bool>[] firstRunTo(params string[] options)
		{
			ProgramRun.clearStorage();
			// hardControl answers the up/down question of a new install; waiting for MenuMain
			// makes the picks that follow start from the main menu.
			return new[] { pick("hardControl"), at<MenuMain>() }.Concat(options.Select(pick)).ToArray();
		}

		static bool savedAndLoaded()
		{
			// Saves, replaces the config with defaults and loads it back, so the asserts that
			// follow see only what was stored.
			GameStorage.saveData();
			g.cfg = new GameConfig();
			GameStorage.loadData();
			return true;
		}

		/// <summary>
		/// TouchPanel's non-public AddEvent(id, state, position) lets a test inject touches as if
		/// they came from the screen.
		/// </summary>
		static readonly MethodInfo addTouch = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
			null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

		//! A finger's tap on the virtual keyboard's key (column, row in half keys), over two frames.
		static IEnumerable<Func<bool>> tap(int x, int y)
		{
			// Screen point inside the key: keys start at 10, 270, one step is 39 pixels across and
			// 49 down, and 20, 25 moves into the key; tap(8, 3) touches 342, 442.
			Vector2 at = new Vector2(10 + x * 39 + 20, 270 + y * 49 + 25);
			// Touch id 2 is pressed on one frame and released on the next.
			yield return act(() => addTouch.Invoke(null, new object[] { 2, TouchLocationState.Pressed, at }));
			yield return act(() => addTouch.Invoke(null, new object[] { 2, TouchLocationState.Released, at }));
		}

		//! A key of the real keyboard pressed and let go.
		static IEnumerable<Func<bool>> key(Keys k)
		{
			// Keyboard's private _keys list holds the keys reported as down, so adding and
			// removing an entry simulates a press.
			Func<List<Keys>> down = () => (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			yield return act(() => down().Add(k));
			// Remove returns true because the key is in the list, which ends the step; the key
			// stays down for the one frame in between.
			yield return () => down().Remove(k);
		}

		[Fact]
		public void SoundLevelsCycleAreAppliedToMusicAndSurviveRestart()
		{
			float volume = -1;
			// The test expects two music clicks and one sfx click from a new install to leave both
			// settings at 0, muting the music player.
			Assert.True(run(() => { volume = MediaPlayer.Volume; return true; }, firstRunTo("options", "sound", "music", "music", "sfx")));
			Assert.Equal(0, g.cfg.musicSetting);
			Assert.Equal(0, g.cfg.soundSetting);
			Assert.Equal(0f, volume);

			// The second run starts from the stored config; one more music click gives setting 1,
			// and the volume is compared to three places with 0.85 × 0.334 ≈ 0.284.
			Assert.True(run(() => true, at<MenuMain>(), pick("options"), pick("sound"), pick("music")));
			Assert.Equal(1, g.cfg.musicSetting);
			Assert.Equal(0.85f * 0.334f, MediaPlayer.Volume, 3);
		}

		[Fact]
		public void GraphicsSettingsAreStoredAndEscapeGoesBack()
		{
			bool noControlsOption = false;
			// After the clicks, the graphics menu must offer no showCtrl option, and back must
			// lead to the options menu.
			Assert.True(run(savedAndLoaded, firstRunTo("options", "gfx", "blood", "extraBlood")
				.Append(act(() => noControlsOption = !MenuGenerator.optionExists("showCtrl"))).Append(back).Append(at<MenuOptions>()).ToArray()));
			Assert.Equal(1, g.cfg.bloodMode);
			Assert.False(g.cfg.extraBlood);
			Assert.True(noControlsOption);
		}

		[Fact]
		public void GameWarningsSettingIsStored()
		{
			Assert.True(run(savedAndLoaded, firstRunTo("options", "gameConfig", "warnings")));
			Assert.False(g.cfg.showAmmoHealthWarnings);
		}

		[Fact]
		public void ControlSettingsAreStored()
		{
			bool noWalkOption = false;
			// Three turnSens clicks are expected to bring the sensitivity round to 0, while upDown
			// and vibration are switched off; the control menu must have no moveSens option.
			Assert.True(run(savedAndLoaded, firstRunTo("options", "control", "turnSens", "turnSens", "turnSens", "upDown", "vibration")
				.Append(act(() => noWalkOption = !MenuGenerator.optionExists("moveSens"))).ToArray()));
			Assert.Equal(0, g.cfg.turnAroundSensitivity);
			Assert.False(g.cfg.allowUpDownTargetting);
			Assert.False(g.cfg.vibration);
			Assert.True(noWalkOption);
		}

		[Fact]
		public void ChoosingALanguageChangesTheTextsAtOnceAndAfterRestart()
		{
			string before = null, after = null;
			// The text is read before and after picking es in the same run, so the change must
			// show at once.
			Assert.True(run(() => true, firstRunTo("options", "lang")
				.Append(act(() => before = g.t("options"))).Append(pick("es")).Append(act(() => after = g.t("options"))).ToArray()));
			Assert.Equal("Options", before);
			Assert.Equal("Opciones", after);

			// A run with no steps must start in Spanish, from the stored choice alone.
			Assert.True(run(at<MenuMain>()));
			Assert.Equal("es", g.cfg.selectedLanguage);
			Assert.Equal("Opciones", g.t("options"));
			Assert.Equal("SÍ", g.YES);
		}

		[Fact]
		public void TypedNameIsAcceptedStoredAndSent()
		{
			// Emptied so that the NAME message awaited below comes from this run.
			Stubs.GameServer.clearReceived();
			// Four taps on the on-screen keyboard, then B and Enter on the real keyboard; the run
			// ends once a NAME message containing BOB reaches the server.
			var typing = tap(8, 3).Concat(tap(16, 1)).Concat(tap(2, 3)).Concat(tap(18, 2)).Concat(key(Keys.B)).Concat(key(Keys.Enter));
			Assert.True(run(() => Stubs.GameServer.received().Any(r => r.tag == "NAME" && r.bodyText.Contains("BOB")),
				firstRunTo().Append(act(() => g.menuManager.addMenu(new MenuEnterName()))).Concat(typing).Append(at<MenuMain>()).ToArray()));
			Assert.Equal("BOB", g.cfg.playerName);
		}

		[Fact]
		public void EmptyOrBlankNameIsRefusedAndNamesKeepTwelveLetters()
		{
			string refused = null;
			Func<bool> open = act(() => g.menuManager.addMenu(new MenuEnterName()));
			// Three rounds on the name menu: accepting the current Player1, then a name of one tap
			// that must be refused and leave Player1, then thirteen A's typed and Enter.
			var steps = firstRunTo().Append(act(() => g.cfg.playerName = "Player1")).Append(open).Append(pick("ok")).Append(at<MenuMain>())
				.Append(open).Concat(tap(14, 3)).Append(pick("ok")).Append(at<MenuMain>()).Append(act(() => refused = g.cfg.playerName))
				.Append(open).Concat(Enumerable.Repeat(0, 13).SelectMany(i => key(Keys.A))).Concat(key(Keys.Enter)).Append(at<MenuMain>());
			Assert.True(run(() => true, steps.ToArray()));
			Assert.Equal("Player1", refused);
			// Thirteen A's were typed, but only twelve are kept.
			Assert.Equal("AAAAAAAAAAAA", g.cfg.playerName);
		}

		[Fact]
		public void SignedInTrophiesScoresAndTheServicesScreensReachGooglePlay()
		{
			// These game-services records are shared static lists, so they are emptied first.
			GamesClass.Achievements.unlocked.Clear();
			GamesClass.Leaderboards.scores.Clear();
			int intents = 0;
			// Signs out first, so the score submitted before signing in must not reach the
			// leaderboard; only 1234 is expected there.
			Assert.True(run(() => true, firstRunTo("gamesServices", "signOut").Concat(new[] {
				act(() => LeaderboardManager.submitScore(0, 99)), pick("signIn"), () => g.gamesServices.IsSignedIn(),
				act(() => intents = Android.App.ActivityHost.externalIntents.Count), pick("ach"), pick("lea"),
				act(() => {
					TrophyManager.setProgress(TrophyType.BeatEpisode1, 1);
					TrophyManager.updateKills(TrophyType.Kill100Mummies, 100);
					LeaderboardManager.submitScore(0, 1234);
					// Episode 2 progress is set directly rather than through TrophyManager; fixAch
					// is expected to unlock it anyway.
					g.progress.trophyProgress[(int)TrophyType.BeatEpisode2] = 1;
				}),
				pick("fixAch") }).ToArray()));
			Assert.Equal(intents + 2, Android.App.ActivityHost.externalIntents.Count);
			Assert.Contains("achievement_clear_episode_1", GamesClass.Achievements.unlocked);
			Assert.Contains("achievement_clear_episode_2", GamesClass.Achievements.unlocked);
			// 100 mummy kills are expected to show up as 1000 steps on the incremental
			// achievement.
			Assert.Equal(1000, GamesClass.Achievements.steps["achievement_kill_100_mummies"]);
			Assert.Equal(new long[] { 1234 }, GamesClass.Leaderboards.scores["YOUR_LEADERBOARD_ID"]);
		}
	}
}
