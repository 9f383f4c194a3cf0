/*
 * Handles return reminders and the daily login bonus. OnActivated cancels the three pending
 * reminder alarms and may move the reminder anchor time. OnDeactivated schedules the reminders
 * again relative to that anchor. checkAndShowBonus compares the current time with the saved
 * last-login ticks, then shows a cash bonus popup and records the grant.
 */
using System;
using Microsoft.Xna.Framework.Media;
using TordeNo.Menu;

namespace TordeNo
{
    static class BonusManager
    {
        /// <summary>
        /// Starts at the DateTime default, so the first OnActivated always finds more than 4 hours
        /// and sets it.
        /// </summary>
        static DateTime activationTimestampForNotification;

        const int Notification1 = 75000;
        const int Notification2 = 75001;
        const int Notification3 = 75002;

        public static void OnActivated()
        {
            NotificationHelper.clearNotificationAlarm(Notification1);
            NotificationHelper.clearNotificationAlarm(Notification2);
            NotificationHelper.clearNotificationAlarm(Notification3);

            // The anchor only moves when more than 4 hours have passed since it was set. Short
            // pauses keep the reminders tied to the same session start.
            if (DateTime.Now.Subtract(activationTimestampForNotification).TotalHours > 4)
            {
                activationTimestampForNotification = DateTime.UtcNow;
            }
        }

        public static void OnDeactivated()
        {
            // 24 × 60 = 1440 minutes, i.e. one day. The three reminders fall 1, 2 and 4 days after
            // the anchor.
            int delayPlus1Min = 24 * 60;

            NotificationHelper.sendFutureNotification(activationTimestampForNotification.AddMinutes(delayPlus1Min), Notification1, "Fancy killing some more zombies?", "Zombie Doom FPS");
            NotificationHelper.sendFutureNotification(activationTimestampForNotification.AddMinutes(delayPlus1Min * 2), Notification2, "A zombie bonus is waiting for you!", "Zombie Doom FPS");
            NotificationHelper.sendFutureNotification(activationTimestampForNotification.AddMinutes(delayPlus1Min * 4), Notification3, "The zombies are missing you. They want to play too! :)", "Zombie Doom FPS");
        }

        /// <summary>
        /// The first ever call (ticks 0) only records the time. Later calls grant a bonus only when
        /// the tutorial is passed, more than 4 hours have passed since the stored time, and the
        /// calendar date has changed. Example: 22:00 then 03:00 the next day grants it; 08:00 then
        /// 20:00 the same day does not.
        /// </summary>
        public static void checkAndShowBonus()
        {
            if (g.cfg.lastLoginTicks > 0)
            {
                DateTime lastLoginTime = new DateTime(g.cfg.lastLoginTicks);
                TimeSpan diff = DateTime.Now.Subtract(lastLoginTime);

                if (g.cfg.tutorialPassed && diff.TotalHours > 4)
                {
                    if (DateTime.Now.Date != lastLoginTime.Date)
                    {
                        g.menuManager.addMenu(new MenuPopups(MenuPopupType.CashLoginBonus));
                        g.cfg.cashBonus ++;
                        // The timestamp is updated only when a bonus is granted, so the 4-hour gap
                        // is measured from the last grant.
                        g.cfg.lastLoginTicks = DateTime.Now.Ticks;
                    }
                }
            }
            else
            {
                g.cfg.lastLoginTicks = DateTime.Now.Ticks;
            }
        }
    }
}
