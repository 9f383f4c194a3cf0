/*
 * Plays background music from a fixed list of content paths through the XNA MediaPlayer. loadSong
 * loads a track into g.currentSong and sets the volume. changeSongVolume turns musicVolume and
 * g.cfg.musicSetting into the player volume and starts playback if nothing is playing. currentSong
 * remembers the loaded index, so asking for the same track again does not reload it. Player errors
 * are swallowed throughout.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
	class Music 
	{
		static string[] songList = { 
			"music/EightiesAction",
			"music/BlackVortex"
		};
		
		static float musicVolume = 0.5f;
		/// <summary>
		/// Stays -1 until a load succeeds; loadSong compares against it to skip reloading the track
		/// already loaded.
		/// </summary>
		static int currentSong = -1;
		
		public static void loadSong(int nSong)
		{
			if (!Tools.gameHasMediaPlayerControl())
				return;
			
			// -1 asks for a random entry of songList.
			if (nSong == -1)
			{
				nSong = cpp.randBetween(0, songList.Length);
			}

			try
			{
				if (currentSong != nSong)
				{
					stopSong();
					g.currentSong = Tools.safeLoadSong(songList[nSong]);
				}
			}
			catch
			{
				// On a failed load currentSong keeps its old value and the volume is left alone,
				// though the previous song has already been stopped.
				return;
			}

			musicVolume = 0.85f;
			changeSongVolume();
			
			currentSong = nSong;
		}
		
		public static void stopSong()
		{
			try
			{
				MediaPlayer.Stop();
			}
			catch
			{
			}
		}
		
		private static void playCurrentSong(bool noStop = false)
		{
			if (!Tools.gameHasMediaPlayerControl())
				return;
				
			if (!noStop && g.cfg.musicSetting <= 0)
			{
				stopSong();
				return;
			}
			
			// reproducir si no se está reproduciendo
			try
			{
				TimeSpan playPos = MediaPlayer.PlayPosition;
				// Starts the song only when the position is at zero, so a call while a song is
				// playing leaves it running.
				if (playPos.Milliseconds == 0 && playPos.Seconds == 0)
				{
					MediaPlayer.Play(g.currentSong);
					MediaPlayer.IsRepeating = true;
				}
			}
			catch (Exception)
			{
			}
		}

		public static void changeSongVolume()
		{
			try
			{
				// E.g. 0.85 × setting 3 × 0.334 ≈ 0.85; setting 0 gives volume 0.
				float vol = Tools.clampF(musicVolume*g.cfg.musicSetting*0.334f,0f, 1f);
				
				// Passing true skips the stop-when-disabled check, so a song can start here even
				// with music off, at the volume computed above.
				playCurrentSong(true);
						
				MediaPlayer.Volume = vol;
			}
			catch
			{
			}
		}
	}
}
