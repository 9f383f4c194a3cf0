/*
 * Android broadcast receiver for the install-referrer intent. It appends the referrer string, or a
 * note saying what was missing or what exception occurred, to a static buffer. sendToServer later
 * sends that buffer as one tracking event and clears it.
 */
using Android.App;
using Android.Content;

namespace TordeNo
{
    [BroadcastReceiver]
    [IntentFilter(new[] { "com.android.vending.INSTALL_REFERRER" })]
    public class ReferrerCatcher : BroadcastReceiver
    {
        // Appended to by every broadcast and cleared only by sendToServer. Consecutive entries are
        // joined with no separator.
        static string referrerData = "";

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent == null)
                {
                    referrerData += "intent was null\n";
                    return;
                }

                var extras = intent.Extras;
                if (extras == null)
                {
                    referrerData += "extras were null\n";
                    return;
                }

                // A missing or empty referrer becomes a placeholder, so an event is still
                // recorded.
                string referrer = extras.GetString("referrer");
                if (string.IsNullOrEmpty(referrer))
                {
                    referrer = "NO_REFERRER_SET";
                }
                // Percent-encodes +, =, / and & before appending; all other characters pass
                // through unchanged.
                referrer = referrer.Replace("+", "%2b")
                    .Replace("=", "%3d")
                    .Replace("/", "%2f")
                    .Replace("&", "%26");
                referrerData += referrer;
            }
            catch (System.Exception e)
            {
                referrerData += "Exception was caught: " + e.Message;
            }
        }

        public static void sendToServer()
        {
            // An empty or whitespace-only buffer sends nothing and leaves the buffer as it is.
            if (string.IsNullOrWhiteSpace(referrerData))
                return;

            TrackerManager.trackEvent("referrerData", referrerData,"");
            referrerData = "";

        }
    }
}
