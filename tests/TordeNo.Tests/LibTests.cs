/*
 * Unit tests for the Snippets helpers. Each fact builds its own objects, drives them with fixed
 * inputs and asserts the results: password encryption of strings and streams, frame timing and
 * counters, easing and interpolation, seeded random numbers, base64 text, a type-keyed service
 * registry, an error list and a polling file watcher. ServiceManager is static, so its registry is
 * shared between facts. The watcher fact empties the registry right after building the watcher, so
 * it expects the watcher to keep the IFileIO it found when built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Snippets;
using Xunit;

namespace TordeNo.Tests
{
	public class LibTests
	{
		[Fact]
		public void EncryptionRoundTripAndWrongPassword()
		{
			Encryption e = new Encryption();
			string secret = e.encryptToBase64("progress: 7 stars", "pass");
			Assert.Equal("progress: 7 stars", e.decryptToString(secret, "pass", out bool ok));
			Assert.True(ok);
			// A wrong password gives no exception; it only sets ok to false.
			e.decryptToString(secret, "other", out ok);
			Assert.False(ok);
			// A three-byte input decrypts to null instead of throwing.
			Assert.Null(e.decryptToArray(new byte[3], "pass", out ok));
		}

		[Fact]
		public void EncryptedStreamsRefuseWrongKey()
		{
			MemoryStream plain = new MemoryStream(Encoding.UTF8.GetBytes("data"));
			MemoryStream enc = _MemoryStreamEncryption.getEncryptedMemoryStream(plain, "k");
			Assert.Equal("data", Encoding.UTF8.GetString(_MemoryStreamEncryption.getDecryptedMemoryStream(enc, "k").ToArray()));
			// The same ciphertext under another key gives a null stream rather than garbage bytes.
			Assert.Null(_MemoryStreamEncryption.getDecryptedMemoryStream(enc, "x"));
		}

		[Fact]
		public void FrameTimeIsCappedPerLoop()
		{
			TordeNoTime t = new TordeNoTime();
			// A true third argument to getDataFromTimespans caps the frame at the first limit, 1 s
			// becoming 0.05 s; false caps it at the second, giving 0.1 s. Total time is not
			// capped: 10 s gives 10000 ms.
			t.setFrameLimitsInMilis(50, 100);
			t.getDataFromTimespans(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(10), true);
			Assert.Equal(0.05f, t.secondsThisFrame, 4);
			Assert.True(t.isRunningOnUpdate());
			t.getDataFromTimespans(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(10), false);
			Assert.Equal(0.1f, t.secondsThisFrame, 4);
			Assert.Equal(10000, t.totalMilis);
		}

		[Fact]
		public void EveryNthMiliFiresOncePerPeriod()
		{
			TordeNoTime t = new TordeNoTime();
			t.getDataFromTimespans(TimeSpan.FromMilliseconds(16), TimeSpan.FromMilliseconds(990), true);
			t.getDataFromTimespans(TimeSpan.FromMilliseconds(16), TimeSpan.FromMilliseconds(1006), true);
			// The total went from 990 to 1006 ms and crossed 1000, so the check fires once. The
			// next step, from 1006 to 1022, crosses nothing.
			Assert.True(t.everyNthMili(1000));
			t.getDataFromTimespans(TimeSpan.FromMilliseconds(16), TimeSpan.FromMilliseconds(1022), true);
			Assert.False(t.everyNthMili(1000));
			// A zero period never fires.
			Assert.False(t.everyNthMili(0));
			Assert.True(t.squareWaveUp(1000, 500) == false);
		}

		[Fact]
		public void TimeCounterCountsUpdatesUntilItsLimit()
		{
			TordeNoTime t = new TordeNoTime();
			TimeCounter c = new TimeCounter(t, 1.0f);
			t.getDataFromTimespans(TimeSpan.FromSeconds(0.6), TimeSpan.Zero, true);
			// The first 0.6 s update crosses 0.5, so timeJustPassed reports true.
			Assert.True(c.timeJustPassed(0.5f));
			t.getDataFromTimespans(TimeSpan.FromSeconds(0.6), TimeSpan.Zero, true);
			Assert.Equal(1.2, c.timePassed(), 3);
			t.getDataFromTimespans(TimeSpan.FromSeconds(0.6), TimeSpan.Zero, true);
			// The counter reaches 1.2 after two updates, past its 1.0 limit, and a third update
			// leaves it at 1.2.
			Assert.Equal(1.2, c.timePassed(), 3);
		}

		[Fact]
		public void EasingAndInterpolation()
		{
			Assert.Equal(15.0, Easing.Linear(0.5, 10, 10), 6);
			Assert.Equal(20.0, Easing.ExpoEaseOut(1, 10, 10), 3);
			// lerp maps 3 in the range 0..4 onto 0..10, giving 3/4 × 10 = 7.5.
			Assert.Equal(7.5f, Lerp.lerp(0, 10, 0, 4, 3));
			// A factor of 2 is clamped to the end value, 10.
			Assert.Equal(10f, Lerp.lerpWithSaturation(0, 10, 2f));
			// lerpArray takes 1.5, halfway between x 1 and 2, to halfway between 10 and 40, which
			// is 25.
			Assert.Equal(25f, Lerp.lerpArray(new float[] { 0, 1, 2 }, new float[] { 0, 10, 40 }, 1.5f));
			// The value moves from 3 toward 10 by at most 1, giving 4.
			Assert.Equal(4f, Lerp.moveTo(10, 3, 1));
			Assert.Equal(1f, InterpolatorFunc.fastStartStep(2));
			Assert.Equal(0.25f, InterpolatorFunc.slowStartStep(0.5f));
		}

		[Fact]
		public void DeterministicRandomRepeatsForTheSameSeed()
		{
			DeterministicRandom a = new DeterministicRandom().srand(7), b = new DeterministicRandom().srand(7);
			for(int i = 0; i < 20; i++)
			{
				Assert.Equal(a.getUInt(), b.getUInt());
				int v = a.randBetween(3, 9);
				// The upper bound is exclusive, so values fall in 3..8.
				Assert.InRange(v, 3, 8);
				// b draws as well, so both generators stay in step for the next getUInt
				// comparison.
				b.randBetween(3, 9);
			}
			Assert.NotEqual(new DeterministicRandom().srand(8).getUInt(), new DeterministicRandom().srand(7).getUInt());
		}

		[Fact]
		public void Base64Text()
		{
			// Decoding with true turns the escaped backslash-n into a real newline.
			Assert.Equal("a\nb", B64.dec(B64.enc("a\\nb"), true));
			Assert.Null(B64.dec("%%%"));
			// Invalid base64 gives null from dec, while tryDec returns the input unchanged.
			Assert.Equal("%%%", B64.tryDec("%%%"));
		}

		interface IThing { }
		class Thing : IThing { }

		[Fact]
		public void ServicesAreFoundByType()
		{
			Thing t = new Thing();
			ServiceManager.AddService<IThing>(t);
			// A second add for the same type does not replace the first one.
			ServiceManager.AddService<IThing>(new Thing());
			Assert.Same(t, ServiceManager.GetService<IThing>());
			Assert.Null(ServiceManager.GetService<LibTests>());
			// An unregistered type returns null, or throws when true is passed.
			Assert.Throws<ServiceUnavailableException>(() => ServiceManager.GetService<LibTests>(true));
		}

		[Fact]
		public void ErrorListRepeatsNothingAndFilters()
		{
			ErrorManager em = new ErrorManager();
			Assert.False(em.hasWarningsOrErrors());
			em.addWarning("w").addError("e", 3, 4).addError("e", 3, 4);
			Assert.True(em.hasErrors());
			Assert.True(em.hasWarnings());
			Assert.Equal("w\ne at line 3, ch 4\n", em.getPrintableErrorList());
			Assert.Equal("e at line 3, ch 4\n", em.getPrintableErrorList(level: ErrorLevel.Error));
			// An argument of 1 yields only the first entry.
			Assert.Equal("w\n", em.getPrintableErrorList(1));
		}

		/// <summary>
		/// Fake IFileIO whose only live member is a settable file timestamp.
		/// </summary>
		class ClockFileIO : IFileIO
		{
			public DateTime stamp = new DateTime(2020, 1, 1);
			public DateTime getFileTimestamp(string fn) { return stamp; }
			public MemoryStream readContentFile(string fn) { return null; }
			public MemoryStream readRoamingFile(string fn) { return null; }
			public MemoryStream readLocalFile(string fn) { return null; }
			public void writeRoamingFile(string fn, MemoryStream ms) { }
			public bool writeLocalFile(string fn, MemoryStream ms) { return false; }
			public bool eraseLocalFile(string fn) { return false; }
			public bool localFileExists(string fn) { return false; }
			public bool roamingFileExists(string fn) { return false; }
			public bool contentFileExists(string fn) { return false; }
		}

		[Fact]
		public void WatcherCallsOncePerChangeAndPeriod()
		{
			ClockFileIO io = new ClockFileIO();
			ServiceManager.ClearServices();
			ServiceManager.AddService<IFileIO>(io);
			SoftFileWatcher w = new SoftFileWatcher(100);
			ServiceManager.ClearServices();
			int calls = 0;
			w.addWatch("a.txt", "me", () => calls++);

			io.stamp = io.stamp.AddSeconds(1);
			// At 50 ms the 100 ms period has not elapsed, so the changed stamp is not yet
			// reported. It is reported at 150, and only once, so 300 adds no call.
			w.update(50);
			Assert.Equal(0, calls);
			w.update(150);
			w.update(300);
			Assert.Equal(1, calls);
			io.stamp = io.stamp.AddSeconds(1);
			// A disabled watcher ignores the change, and removing the watch before re-polling
			// keeps the count at 1.
			w.disable();
			w.update(500);
			Assert.Equal(1, calls);
			w.enable();
			w.removeWatch("a.txt", "me");
			w.update(700);
			Assert.Equal(1, calls);

			// A watch that removes itself when called leaves the next watch's change to be told.
			int other = 0;
			w.addWatch("a.txt", "me", () => w.removeWatch("a.txt", "me"));
			w.addWatch("b.txt", "me", () => other++);
			io.stamp = io.stamp.AddSeconds(1);
			w.update(900);
			w.update(1100);
			Assert.Equal(1, other);
		}
	}
}
