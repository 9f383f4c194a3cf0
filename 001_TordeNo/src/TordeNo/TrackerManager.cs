/*
 * Sends analytics events and screen keep-alives to a Google tracker and mirrors them to the player
 * log when there is one. The tracker is created once, with the tracker id, version, app-exit flag
 * and a millisecond clock. trackEvent creates the tracker on demand, but keepAlive and update need
 * initialize to have run already. update asks the tracker whether a keep-alive is due. If so,
 * googleNotify turns the FSM state into a screen code.
 */
using System;
using Microsoft.Xna.Framework;
using Android.Graphics;
using Snippets;
using TordeNo.Menu;

namespace TordeNo
{
    class TrackerManager
    {
        static GoogleTracker googleTracker;

        public static void initialize()
        {
            if (googleTracker == null)
            {
                googleTracker = new GoogleTracker(XNAMain.getGoogleTrackerID(), "zombHD", Tools.getGameExtendedVersion(), Initialization.isAppExiting, ()=> { return g.tordeNoTime.totalMilis; });
                googleTracker.setUserID(g.anonymousUserId);
                googleTracker.trackStart();
            }
        }

        public static void trackEvent(string category, string action, string label = "")
        {
            if (googleTracker == null)
            {
                initialize();
            }

            googleTracker.trackEvent(category, action, label);

            if (g.playerLog != null)
            {
                g.playerLog.addToLog(category, action, label);
            }
        }

        public static void keepAlive(string screen)
        {
            // Unlike trackEvent, this does not create the tracker.
            googleTracker.keepAlive(screen);

            if (g.playerLog != null)
            {
                g.playerLog.addToLog("scr", screen, null);
            }
        }

        public static void update(bool forceNotify = false)
        {
            // The non-short-circuit | means requiresKeepAlive is still evaluated when forceNotify
            // is true.
            if (googleTracker.requiresKeepAlive() | forceNotify)
            {
                googleNotify();
            }
        }

        static void googleNotify()
        {
            switch (g.status)
            {
                case FSMStatus.FSM_PLAYING:

                    string code;

                    // In an online match, a missing multiplayer object reports "playing online"
                    // and a present one reports "playing wifi".
                    if (g.partida.onlineGame)
                    {
                        if (g.multiplayer == null)
                        {
                            code = "playing online";
                        }
                        else
                        {
                            code = "playing wifi";
                        }
                    }
                    else
                    {
                        code = pcfg.railModeVersion ? "rail" : "fps";
                        // Arguments go into the slots as mode, city, level. Example: rail mode,
                        // city 2, level 5 gives "rail 2 - 5".
                        code = string.Format("{2} {0} - {1}", g.partida.nCity, g.partida.nLevel, code);
                    }

                    keepAlive(code);
                    break;

                case FSMStatus.FSM_MENU:

                    GenericMenu currMenu = g.menuManager.getCurrentMenu();
                    if (currMenu == null)
                    {
                        googleTracker.keepAlive("menu");
                    }
                    else
                    {
                        // Uses the menu's ToString() and keeps only the text after the last dot.
                        // Example: "TordeNo.Menu.MenuMain" becomes "menu MenuMain".
                        string menuCode = currMenu.ToString();
                        int pos = menuCode.LastIndexOf('.');
                        if (pos != -1)
                        {
                            menuCode = menuCode.Substring(pos+1);
                        }

                        // Menu keep-alives go straight to the tracker and are logged under "ka"
                        // rather than "scr". The case with no current menu is not written to the
                        // player log.
                        googleTracker.keepAlive("menu " + menuCode);
                        if (g.playerLog != null)
                        {
                            g.playerLog.addToLog("ka", "menu " + menuCode, null);
                        }
                    }

                    break;

                // All loading stages report as "init", and any other state reports "??".
                case FSMStatus.FSM_INITIALIZE:
                case FSMStatus.FSM_LOAD_P1:
                case FSMStatus.FSM_LOAD_P2:
                case FSMStatus.FSM_LOAD_END:
                    keepAlive("init");
                    break;

                default:
                    keepAlive("??");
                    break;
            }
        }
    }
}
