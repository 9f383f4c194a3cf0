/*
 * Static helpers for an Android game: dialogs and busy indicators on the game's activity, content
 * loading with retries and fallbacks, store and browser links, clamping and interpolation, array
 * byte conversion, and sprite-batch setup. The texture loaders search the paths registered with
 * addTexturePath, in order, before the caller's own path, so paths must be registered before
 * loading. Most loaders retry once and log a debug note when the retry succeeds. On a second
 * failure most of them return null or a placeholder texture. The two sprite-batch helpers share
 * one failure counter that limits crash reports.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using Android.Net;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Runtime;
using Android.Provider;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;

namespace Snippets {
	static class Tools {
		/// <summary>
		/// Decremented by asyncMessageBoxCallback when it receives a completed async result.
		/// </summary>
		static int asyncMessageBoxes = 0;

		public static bool isDebugMode() { return false; }

		/// <summary>
		/// Set by the first forceExit call, so later calls return at once and mainFSM.Exit runs
		/// only once.
		/// </summary>
		static bool exitAlreadyBeingForced = false;
		/// <summary>
		/// Folder prefixes that safeLoadTexture2D tries in insertion order before the caller's
		/// path; addTexturePath makes each entry end with a slash.
		/// </summary>
		static List<string> texturePaths = new List<string>();
		/// <summary>
		/// Shared by both sprite-batch helpers; it counts failed Begin calls so that only the first
		/// and the tenth failure are reported.
		/// </summary>
		static int beginCrashCount = 0;

		public static void addTexturePath(string path) {
			// Appends a forward slash when the path ends in neither kind of slash, so "Textures"
			// becomes "Textures/" and a file name can be appended directly.
			if (!path.EndsWith("/") && !path.EndsWith("\\")) path += "/";
			texturePaths.Add(path);
		}
		public static void clearTexturePaths() {
			texturePaths.Clear();
		}

		/// <summary>
		/// Returns the live list rather than a copy, so a caller's changes affect later texture
		/// lookups.
		/// </summary>
		public static List<string> getTexturePaths() {
			return texturePaths;
		}

		static void asyncMessageBoxCallback(IAsyncResult r) {
			if (r.IsCompleted)
				--asyncMessageBoxes;
		}

		/// <summary>
		/// Shows a single OK button with no listener. Any exception from building or showing the
		/// dialog is swallowed, and the call then returns without showing anything.
		/// </summary>
		public static void asyncMessageBox(string title, string message) {
			// translate title and message
			title = TordeNo.g.t(title);
			message = TordeNo.g.t(message);
			try {
				new AlertDialog.Builder(TordeNo.g.activity).
						   SetNeutralButton("OK", (IDialogInterfaceOnClickListener)null).
						   SetMessage(message).SetTitle(title).Show();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Unlike asyncMessageBox, this neither translates the text nor catches exceptions. The
		/// callback gets true for option1 and false for option2.
		/// </summary>
		public static void asyncMessageQuestion(string title, string message, string option1, string option2, Action<bool> callbackFunc, object userObject = null) {
			new AlertDialog.Builder(TordeNo.g.activity).
				SetPositiveButton(option1, (sender, e) => { callbackFunc(true); }).
				SetNegativeButton(option2, (sender, e) => { callbackFunc(false); }).
				SetMessage(message).SetTitle(title).Show();
		}
				
		/// <summary>
		/// Creates a cancelable progress dialog and returns it typed as object; keep the value and
		/// pass it to dismissBusyIndicator. When onCancel is given, it is attached to the dialog's
		/// cancel event.
		/// </summary>
		public static System.Object showBusyIndicator(string title, string message, EventHandler onCancel = null) {
			ProgressDialog busyIndicator = new ProgressDialog(TordeNo.g.activity);
			busyIndicator.SetMessage(message);
			busyIndicator.SetTitle(title);
			busyIndicator.SetCancelable(true);
			if (onCancel != null) busyIndicator.CancelEvent += onCancel;
			busyIndicator.Show();
			return busyIndicator;
		}
				
		/// <summary>
		/// The as-cast with a null-conditional call does nothing for null or for any object that is
		/// not a ProgressDialog.
		/// </summary>
		public static void dismissBusyIndicator(System.Object busyIndicator) {
			(busyIndicator as ProgressDialog)?.Dismiss();
		}

		/// <summary>
		/// Builds an 8x8 checkerboard stored row-major at index x+y*8. A pixel is black when x+y is
		/// even, so (0,0) is black and (1,0) is white. On failure it calls fatalError with the name
		/// and returns null.
		/// </summary>
		static Texture2D createDummyTexture(string fn) {
			try {
				Texture2D tex = new Texture2D(TordeNo.g.GraphicsDevice,8,8);
				Color[] colors = new Color[8 * 8];
				for (int x = 0; x < 8; x++)
					for (int y = 0; y < 8; y++)
						if ((x+y)%2 == 0)
							colors[x+y*8] = Color.Black;
						else
							colors[x+y*8] = Color.White;
				tex.SetData(colors);
				return tex;
			} catch (Exception) {
				fatalError("Error creating dummy texture as a last resort: " + fn);
				return null;
			}
		}

		public static Texture2D safeLoadTexture2D(string fn) {
			// Despite its name, ext holds the whole file name. For "Textures/ship.png" it is
			// "ship.png", and the prefix "Textures/" is passed on as path.
			string ext = Path.GetFileName(fn);
			return safeLoadTexture2D(fn.Substring(0, fn.Length - ext.Length),ext);
		}
		/// <summary>
		/// Strips the extension, then tries each registered path and finally path itself, returning
		/// the first texture the content manager loads. With two registered paths the loop runs
		/// three times, and i=2 uses the caller's path. Every load failure is swallowed, and when
		/// all attempts fail a checkerboard from createDummyTexture is returned.
		/// </summary>
		public static Texture2D safeLoadTexture2D(string path, string fn) {
			fn = Path.GetFileNameWithoutExtension(fn);
			// A name starting with "Content" is rejected with an exception instead of being
			// searched.
			if (fn.StartsWith("Content"))
				throw new Exception("WARNING: la textura no pot tenir extensio, o be estas volent fer servir safeLoadRawTexture2D");
			for (int i = 0; i <=texturePaths.Count; i++) {
				string totalPath;
				if(i == texturePaths.Count)
					totalPath = path + fn;
				else
					totalPath = texturePaths[i] + fn;
				try {
					Texture2D result = TordeNo.g.Content.Load<Texture2D>(totalPath);
					return result;
				} catch (Exception) {
				}
			}
			return createDummyTexture(path + fn);
		}

		/// <summary>
		/// If decoding fails, this returns a blank 32x32 texture, or null when even that cannot be
		/// created.
		/// </summary>
		public static Texture2D safeLoadFromStream(MemoryStream ms) {
			try {
				return Texture2D.FromStream(TordeNo.g.GraphicsDevice, ms);
			}
			catch { }
			// error
			try {
				return new Texture2D(TordeNo.g.GraphicsDevice, 32, 32);
			}
			catch { return null; }
		}
		/// <summary>
		/// Reads the file through FileIO.readContentFile and decodes it. A failure is retried once
		/// with a fresh read; a second-try success is logged as a debug warning. A second failure
		/// is logged as a crash and yields a blank 32x32 texture.
		/// </summary>
		public static Texture2D safeLoadRawTexture2D(string fn) {
			try {
				MemoryStream ms = FileIO.readContentFile(fn);
				var result = Texture2D.FromStream(TordeNo.g.GraphicsDevice, ms);
				return result;
			} catch(Exception) {
			}
			// error reintent
			try {
				MemoryStream ms = FileIO.readContentFile(fn);
				var result = Texture2D.FromStream(TordeNo.g.GraphicsDevice, ms);
				TordeNo.Networking.NetSend.debugLog(-1, "Warning: Error loading raw texture " + fn + " but loaded on second try", "DEBUG_LOG");
				return result;
			}
			catch {
				TordeNo.Networking.NetSend.logCrash("Warning: Error loading texture " + fn);
				return new Texture2D(TordeNo.g.GraphicsDevice, 32, 32);
			}
		}

		/// <summary>
		/// If the retry also fails, this only logs and returns null, so callers must cope with a
		/// missing sound.
		/// </summary>
		public static SoundEffect safeLoadSoundEffect(string fn) {
			try {
				return TordeNo.g.Content.Load<SoundEffect>(fn);
			} catch(Exception) {
			}
			// error, siguna reintent unique.
			try {
				SoundEffect res = TordeNo.g.Content.Load<SoundEffect>(fn);
				TordeNo.Networking.NetSend.debugLog(-1, "Warning: Error loading sfx " + fn + " but loaded on second try", "DEBUG_LOG");
				return res;
			}
			catch {
				TordeNo.Networking.NetSend.debugLog(-1, "Warning: Error loading sfx " + fn, "DEBUG_LOG");
				return null;
			}
		}

		/// <summary>
		/// Follows the same retry pattern as safeLoadSoundEffect, but a second failure returns null
		/// without any log.
		/// </summary>
		public static Model safeLoadModel(string fn) {
			try {
				return TordeNo.g.Content.Load<Model>(fn);
			} catch (Exception) {
			}
			// error, siguna reintent unique.
			try {

				Model m = TordeNo.g.Content.Load<Model>(fn);
				TordeNo.Networking.NetSend.debugLog(-1, "Warning: Error loading model " + fn + " but loaded on second try", "DEBUG_LOG");
				return m;
			}
			catch (Exception) {
				return null;
			}
		}

		public static Song safeLoadSong(string fn) {
			// A null name returns null before any load is attempted.
			if (fn == null) return null;
			try {
				return TordeNo.g.Content.Load<Song>(fn);
			} catch (Exception) {
			}
			// error, siguna reintent unique.
			try {
				
				Song res = TordeNo.g.Content.Load<Song>(fn);
				TordeNo.Networking.NetSend.debugLog(-1, "Warning: Error loading song " + fn + " but loaded on second try", "DEBUG_LOG");
				return res;
			}
			catch (Exception e) {
				// Starts the controlled exit, then still returns null, so the caller keeps running
				// until the state machine exits.
				forceExit("Error loading song "+fn, e);
				return null;
			}
		}
		/// <summary>
		/// Any exception from reading GameHasControl is reported as false.
		/// </summary>
		public static bool gameHasMediaPlayerControl() {
			try {
				return MediaPlayer.GameHasControl;
			} catch {
				return false;
			}
		}

		/// <summary>
		/// Because min is checked first, a min above max gives min for values below min and max for
		/// the rest; with min 5 and max 3, value 4 gives 5 and value 6 gives 3.
		/// </summary>
		public static float clampF(float value, float min, float max) {
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}
		public static double clampD(double value, double min, double max) {
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}
		public static Vector2 clamp(Vector2 value, Vector2 min, Vector2 max) {
			// Each axis is clamped on its own through clampF, so the result may move in X only or
			// in Y only.
			return new Vector2() { X = clampF(value.X, min.X, max.X), Y = clampF(value.Y, min.Y, max.Y) };
		}

		public static int clamp(int value, int min, int max) {
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}
		public static float sqr(float x) { return x * x; }
		public static int sqr(int x) { return x * x; }

		public static void swap<T>(ref T x, ref T y) {
			T temp = x;
			x = y;
			y = temp;
		}

		// shorthands
		// hash24
		public static int checksum24bits(String str) {
			// Adds each byte shifted left by its index modulo 8, then keeps the low 24 bits. For
			// "AB", 0x41 + (0x42<<1) = 65 + 132 = 197. Equal strings give equal values, but
			// different strings can collide.
			byte[] bytes = Encoding.UTF8.GetBytes(str);
			int chksum = 0;
			for (int i = 0; i < str.Length; ++i) {
				int b = (int)bytes[i];
				chksum += b << (i % 8);
			}
			return chksum & 0xFFFFFF; // 24 bits
		}
		/// <summary>
		/// The return value is false whether or not the activity started.
		/// </summary>
		public static bool openBrowser(string url) {
			try {
				var uri = Android.Net.Uri.Parse(url);
				var intent = new Intent(Intent.ActionView, uri);
				TordeNo.g.activity.StartActivity(intent);
			}
			catch {
			}
			return false;
		}

		/// <summary>
		/// Builds the store URI from the running activity's own PackageName. Unlike
		/// openMarketplace, this does not catch a failing StartActivity.
		/// </summary>
		public static void rateGame(string appID = "") {
			var uri = Android.Net.Uri.Parse("market://details?id="+TordeNo.g.activity.PackageName);
			var intent = new Intent(Intent.ActionView, uri);
			TordeNo.g.activity.StartActivity(intent);
		}

		public static string urlEncode(string text) {
			// Escapes only these five characters and leaves all others unchanged; "a=b&c" becomes
			// "a%3db%26c".
			return text.Replace("&", "%26").Replace("+", "%2b").Replace("=", "%3d").Replace("/", "%2f").Replace(".", "%2e");
		}

		/// <summary>
		/// Builds the referrer from medium and a fixed number, escapes it with urlEncode and
		/// appends it to the game id. For gameID "x" and medium "menu" the result is
		/// "id=x&amp;referrer=utm_source%3dfrom_game_19%26utm_campaign%3dmenu".
		/// </summary>
		public static void openMarketplace(string gameID, string medium) {
			var queryParams = string.Format("utm_source=from_game_{1}&utm_campaign={0}",
								   medium, 19);
			var fullGameUrl = string.Format("id={0}&referrer={1}", gameID, urlEncode(queryParams));

			// Android: no ens fiem; si no pot obrir el market, obrim des del browser
			try {
				var intent = new Intent(Intent.ActionView);
				intent.SetData(Android.Net.Uri.Parse("market://details?" + fullGameUrl));
				TordeNo.g.activity.StartActivity(intent);
			} catch {
				openBrowser("http://play.google.com/store/apps/details?" + fullGameUrl);
			}
		}

		public static void openOurGames(string medium, int gameID, int onlineID, string storeGameID = null) {
			var queryParams = string.Format("{{gameID}}{0}\r\n{{userID}}{1}\r\n", gameID, onlineID);
			var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(queryParams));
			queryParams = string.Format("utm_source=from_game_{1}&utm_campaign={0}", medium, 19);
			// The search targets a publisher and carries only the medium-based referrer built on
			// the line above, escaped the same way as in openMarketplace.
			var fullGameUrl = string.Format("pub:Sample+Studio&referrer={0}", urlEncode(queryParams));

			// Android: no ens fiem; si no pot obrir el market, obrim des del browser
			try {
				var intent = new Intent(Intent.ActionView);
				intent.SetData(Android.Net.Uri.Parse("market://search?q=" + fullGameUrl));
				TordeNo.g.activity.StartActivity(intent);
			} catch {
				openBrowser("http://play.google.com/store/search?q=" + fullGameUrl);
			}
		}

		public static void fatalError(string errorMessage, Exception e = null) {
		}

		/// <summary>
		/// Closes application in a controlled manner.
		/// </summary>
		public static void forceExit(string errorMessage, Exception e = null) {
			// Repeated calls, for example from several failing loads, return here, so the exit
			// sequence starts only once.
			if (exitAlreadyBeingForced) return;
			exitAlreadyBeingForced = true;
			throwErrorOnDebug(errorMessage);
			TordeNo.g.mainFSM.Exit();
			return;
		}

		public static void throwErrorOnDebug(string errorMessage)
		{
		}

		public static bool isAppPinned(string title) {
			try {
				return false;
			}
			catch { return false;  }
		}

		public static void pinToStart(string title, string backgroundImage = "/Background.png")
		{
		}

		/// <summary>
		/// Null, empty, and names starting with user, User, player or Player count as unset. The
		/// check is case-sensitive, so "USER1" counts as set while "Player2" counts as unset.
		/// </summary>
		public static bool isUnsetPlayerName(string playerName) {
			if (string.IsNullOrEmpty(playerName)) return true;
			if (playerName.StartsWith("user") || playerName.StartsWith("User")) return true;
			if (playerName.StartsWith("player") || playerName.StartsWith("Player")) return true;
			return false;
		}

		public static string getUserAgent() {
			return "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Win64; x64; Trident/6.0)";
		}

		public static string getAnid2FromAnid(string anid) {
			return anid;
		}

		public static string removeExtension(string filename) {
			// For "a/b.png" this strips ".png". A name without an extension has an empty extension
			// and comes back unchanged, and a null name comes back as null.
			string ext = Path.GetExtension(filename);
			if (ext == null) return filename;
			return filename.Substring(0, filename.Length - ext.Length);
		}

		public static string getGameExtendedVersion() {
			// With packageVersion "1.2.3" this yields "1.2.3 _ 0".
			return getGameVersionString(true) + " _ " + getGameVersionString(false);
		}

		public static string getAppID() {
			return "?";
		}

		/// <summary>
		/// Only the full form reads TordeNo.g.packageVersion; the short form is always the constant
		/// "0".
		/// </summary>
		public static string getGameVersionString(bool fullVersion) {
			if (fullVersion) {
				return TordeNo.g.packageVersion;
			}
			
			return "0";
		}

		public static async Task doNothingAsync() {
			await Task.Run(() => { });
		}
		public static string dorrarenEncFunc(string str) {
			var sb = new StringBuilder(str.Length + 1);
			for (int i = 0; i < str.Length; i++) {
				if (i % 2 == 0) {
					var c = str[i];
				}
			}
			return str;
		}

		public static string dorrarenDecFunc(string str) {
			return str;
		}

		public static string normalizePath(string path) {
			return path.Replace('\\', '/');
		}

		/// <summary>
		/// Inclusive range test with v1 as the lower bound and v2 as the upper: between(1,1,2) is
		/// true. When v1 &gt; v2, every value gives false.
		/// </summary>
		public static bool between(float val, float v1, float v2) {
			if (v1 > val) return false;
			if (v2 < val) return false;
			return true;
		}

		public static string getUniqueIdentifier() {
			// Uses the device's Android ID. When it is null or shorter than 8 characters, a random
			// MD5 id is generated on each call instead, so that fallback is not stable across
			// calls.
			string result = Settings.Secure.GetString(TordeNo.g.activity.ContentResolver,Settings.Secure.AndroidId);
			if (result == null || result.Length<8)
				return getRandomMD5ID();
			return result;
		}

		public static string getRandomMD5ID() {
			return MD5.MD5Core.GetHashString(Guid.NewGuid().ToByteArray());
		}

		public static float getLogicalDPI() {
			return 96f; // decided to use a fixed DPI for all displays
		}

		public static Vector2 getHardwareDisplayDPI() {
			return new Vector2(96, 96);
		}
		/// <summary>
		/// Copies the raw float bytes in platform byte order, 4 bytes per float; toFloatArray
		/// reverses this.
		/// </summary>
		public static byte[] toByteArray(float[] arr) {
			var result = new byte[arr.Length * 4];
			Buffer.BlockCopy(arr, 0, result, 0, result.Length);
			return result;
		}
		/// <summary>
		/// arr.Length must be a multiple of 4. Otherwise BlockCopy of arr.Length bytes exceeds the
		/// shorter result array and throws.
		/// </summary>
		public static float[] toFloatArray(byte[] arr) {
			var result = new float[arr.Length / 4];
			Buffer.BlockCopy(arr, 0, result, 0, arr.Length);
			return result;
		}
		public static int[] toIntArray(byte[] arr) {
			var result = new int[arr.Length / 4];
			Buffer.BlockCopy(arr, 0, result, 0, arr.Length);
			return result;
		}
		public static byte[] toByteArray(Vector3[] arr) {
			// Writes X, Y and Z of each vector as little-endian floats through BinaryWriter, 12
			// bytes per vector; toVector3Array reads the same layout.
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			for (int i = 0; i < arr.Length; ++i) {
				bw.Write(arr[i].X);
				bw.Write(arr[i].Y);
				bw.Write(arr[i].Z);
			}
			return ms.ToArray();
		}
		public static Vector3[] toVector3Array(byte[] arr) {
			BinaryReader br = new BinaryReader(new MemoryStream(arr));
			// Bytes beyond the last whole 12-byte vector are ignored, so 30 bytes give 2 vectors.
			Vector3[] result = new Vector3[arr.Length / 12];
			for (int i = 0; i < arr.Length / 12; i++) {
				result[i].X = br.ReadSingle();
				result[i].Y = br.ReadSingle();
				result[i].Z = br.ReadSingle();
			}
			return result;
		}
		/// <summary>
		/// Maps value from the source range onto the destination range without clamping. With
		/// destination 0..100 and source 10..20, value 15 gives weight 0.5 and the result 50, while
		/// value 25 gives 150. Equal source bounds produce an infinite or NaN weight.
		/// </summary>
		public static float lerp(
			float destinationVal1, float destinationVal2,
			float sourceVal1, float sourceVal2,
			float value) {
			// get weight
			float weigth = (value - sourceVal1) / (sourceVal2 - sourceVal1);
			return Tools.lerp(destinationVal1, destinationVal2, weigth);
		}
		/// <summary>
		/// Performs the same mapping with the weight clamped to 0..1, so value 25 in the example
		/// above gives 100.
		/// </summary>
		public static float lerpWithSaturation(
			float destinationVal1, float destinationVal2,
			float sourceVal1, float sourceVal2,
			float value) {
			// get weight
			float weigth = (value - sourceVal1) / (sourceVal2 - sourceVal1);
			return Tools.lerpWithSaturation(destinationVal1, destinationVal2, weigth);
		}
		public static float lerp(
			float val1, float val2,
			float weigth) {
			return val1 + (val2 - val1) * weigth;
		}
		public static float lerpWithSaturation(
			float val1, float val2,
			float weigth) {
			if (weigth<0)
				weigth = 0;
			if (weigth>1)
				weigth = 1;
			return val1 + (val2 - val1) * weigth;
		}
		/// <summary>
		/// Piecewise linear lookup: arrSrc must be ascending with at least two entries, and arrDst
		/// must be at least as long. It uses the first segment whose upper source bound is &gt;=
		/// value, and values past either end extrapolate along the first or last segment. With
		/// arrSrc {0,10,20}, arrDst {0,1,4} and value 15, segment 10..20 gives 1 + 3*0.5 = 2.5.
		/// </summary>
		public static float lerpArray(float[] arrSrc, float[] arrDst, float value) {
			for (int i = 0; i < arrSrc.Length-1; i++)
				if (arrSrc[i + 1] >= value)
					return Tools.lerp(arrDst[i], arrDst[i + 1], arrSrc[i], arrSrc[i + 1], value);
			var idx = arrSrc.Length - 2;
			return Tools.lerp(arrDst[idx], arrDst[idx + 1], arrSrc[idx], arrSrc[idx + 1], value);
		}

		public static Vector2 lerp(
			Vector2 destinationVal1, Vector2 destinationVal2,
			float sourceVal1, float sourceVal2,
			float value) {
			// get weight
			float weigth = ((float)value - sourceVal1) / (sourceVal2 - sourceVal1);
			return Tools.lerp(destinationVal1, destinationVal2, weigth);
		}
		public static Vector2 lerpWithSaturation(
			Vector2 destinationVal1, Vector2 destinationVal2,
			float sourceVal1, float sourceVal2,
			float value) {
			// get weight
			float weigth = (value - sourceVal1) / (sourceVal2 - sourceVal1);
			return Tools.lerpWithSaturation(destinationVal1, destinationVal2, weigth);
		}
		public static Vector2 lerp(
			Vector2 val1, Vector2 val2,
			float weigth) {
			return val1 + (val2 - val1) * weigth;			
		}
		public static Vector2 lerpWithSaturation(
			Vector2 val1, Vector2 val2,
			float weigth) {
			if (weigth < 0)
				weigth = 0;
			if (weigth > 1)
				weigth = 1;
			return val1 + (val2 - val1) * weigth;
		}
		/// <summary>
		/// Steps toward targetValue by maxDelta without overshooting: moveTo(10, 8, 3) gives 10 and
		/// moveTo(0, 8, 3) gives 5.
		/// </summary>
		public static float moveTo(float targetValue, float currentValue, float maxDelta) {
			if (targetValue < currentValue) {
				currentValue -= maxDelta;
				if (currentValue < targetValue) currentValue = targetValue;
			} else {
				currentValue += maxDelta;
				if (currentValue > targetValue) currentValue = targetValue;
			}
			return currentValue;
		}
		public static void beginGuiSpriteBatch(SpriteSortMode sortMode = SpriteSortMode.Deferred, BlendState blendState = null, SamplerState samplerState = null, DepthStencilState depthStencilState = null, RasterizerState rasterizerState = null, Vector2 extraScale = default(Vector2)) {
			var m = Matrix.Identity;
			// A zero extraScale, which is the default, is treated as no extra scale, so a scale of
			// (0,0) cannot be requested.
			if (extraScale == default(Vector2)) extraScale = Vector2.One;
			var scale = CoordConv.getSpriteBatchScale();
			scale.X *= extraScale.X;
			scale.Y *= extraScale.Y;
			m = m * Matrix.CreateScale(scale);
			// Null states default to non-premultiplied blending, linear clamp sampling, no depth
			// test and no culling.
			if (blendState == null) blendState = BlendState.NonPremultiplied;
			if (samplerState == null) samplerState = SamplerState.LinearClamp;
			if (depthStencilState == null) depthStencilState = DepthStencilState.None;
			if (rasterizerState == null) rasterizerState = RasterizerState.CullNone;
			try {
				TordeNo.g.guiSpriteBatch.Begin(sortMode, blendState, samplerState, depthStencilState, rasterizerState, null, m);
			} catch (Exception e) {
				// A failing Begin is swallowed and counted; only the first and tenth failures are
				// sent to CrashReportHelper.
				beginCrashCount++;
				if(beginCrashCount == 10 || beginCrashCount == 1)
					CrashReportHelper.reportUnhandledException(e, string.Format("Crashed BeginGuiSpriteBatch. Crash count={0}", beginCrashCount), null);
			}
		}

		public static void beginMenuSpriteBatch(SpriteSortMode sortMode = SpriteSortMode.Deferred, BlendState blendState = null, SamplerState samplerState = null, DepthStencilState depthStencilState = null, RasterizerState rasterizerState = null) {
			// Scales from a 1920x1080 layout to the actual screen: 1280x720 gives 2/3 on both
			// axes, and 2560x1080 gives about 1.333 by 1. It shares guiSpriteBatch, the state
			// defaults and the crash counter with beginGuiSpriteBatch.
			var scale = new Vector3(TordeNo.g.screenWidth / 1920.0f, TordeNo.g.screenHeight / 1080.0f, 1);
			var m = Matrix.Identity;
			m = m * Matrix.CreateScale(scale);
			if (blendState == null) blendState = BlendState.NonPremultiplied;
			if (samplerState == null) samplerState = SamplerState.LinearClamp;
			if (depthStencilState == null) depthStencilState = DepthStencilState.None;
			if (rasterizerState == null) rasterizerState = RasterizerState.CullNone;
			try {
				TordeNo.g.guiSpriteBatch.Begin(sortMode, blendState, samplerState, depthStencilState, rasterizerState, null, m);
			} catch (Exception e) {
				beginCrashCount++;
				if (beginCrashCount == 10 || beginCrashCount == 1)
					CrashReportHelper.reportUnhandledException(e, string.Format("Crashed BeginGuiSpriteBatch. Crash count={0}", beginCrashCount), null);
			}
		}
	}
}
