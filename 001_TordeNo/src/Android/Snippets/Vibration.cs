/*
 * Combines timed vibration events into a force per gamepad motor each frame. addStep and
 * addSustainAndFall queue events stamped with the game time from the last update. update sums each
 * event's current force into forcePerMotor, drops finished events and calls the subclass's
 * applyVibration to send the forces. It then clears the sums after any frame that had events.
 */
using System;
using System.Collections.Generic;


namespace Snippets
{
    abstract class VibrationBase
    {
        const int MotorsPerGamepad = 5;

        protected int MaxGamepads;
        bool enabled;
        /// <summary>
        /// Flat array with five slots per gamepad; motor m of gamepad g sits at index g * 5 + m.
        /// </summary>
        protected float[] forcePerMotor;

        protected abstract void applyVibration();

        List<VibrationEvent> vibrationEvents = new List<VibrationEvent>(16);
        /// <summary>
        /// Stays -1 until the first update, so events added before then are timed from -1.
        /// </summary>
        int currentGameMilis = -1;

        public VibrationBase(int maxGamepads)
        {
            MaxGamepads = maxGamepads;
            forcePerMotor = new float[MaxGamepads * MotorsPerGamepad];
        }

        public void enable(bool _enable)
        {
            enabled = _enable;
        }

        public void addStep(int nGamepad, VibrationMotor motor, double force, double time)
        {
            if (!enabled)
                return;

            VibrationEvent ev;
            ev.gamepad = nGamepad;
            ev.motor = motor;
            ev.initialForce = (float)force;
            ev.midForce = (float)force;
            ev.finalForce = (float)force;
            ev.startMilis = currentGameMilis;
            ev.midMilis = currentGameMilis;
            // Constant force for the given seconds; for example, time 0.5 at 1000 ms gives
            // endMilis 1500.
            ev.endMilis = currentGameMilis + (int)(time * 1000);
            vibrationEvents.Add(ev);
        }

        public void addSustainAndFall(int nGamepad, VibrationMotor motor, double startForce, double sustainTime, double fallTime)
        {
            if (!enabled)
                return;

            VibrationEvent ev;
            ev.gamepad = nGamepad;
            ev.motor = motor;
            ev.initialForce = (float)startForce;
            ev.midForce = (float)startForce;
            ev.finalForce = (float)startForce;
            ev.startMilis = currentGameMilis;
            ev.midMilis = currentGameMilis + (int)(sustainTime * 1000);
            // Fall time is measured from the end of the sustain, so sustain 0.2 and fall 0.3 at
            // 1000 ms give midMilis 1200 and endMilis 1500.
            fallTime += sustainTime;
            ev.endMilis = currentGameMilis + (int)(fallTime * 1000);
            vibrationEvents.Add(ev);
        }

        public void update(TordeNoTime time)
        {
            currentGameMilis = time.totalMilis;

            if (!enabled)
                return;

            bool hadEvents = vibrationEvents.Count > 0;

            // Iterating backwards lets RemoveAt drop finished events without skipping the next
            // one.
            for (int n = vibrationEvents.Count - 1; n >= 0; n--)
            {
                int gamepad = vibrationEvents[n].gamepad;
                if (gamepad >= 0 && gamepad < MaxGamepads)
                {
                    float force = vibrationEvents[n].calculateForceForEvent(currentGameMilis);
                    forcePerMotor[gamepad * MotorsPerGamepad + (int)vibrationEvents[n].motor] += force;

                    if (currentGameMilis >= vibrationEvents[n].endMilis)
                        vibrationEvents.RemoveAt(n);
                }
            }

            applyVibration();

            // The sums are cleared only when events existed, so applyVibration sees zero forces
            // once the queue empties.
            if (hadEvents)
                Array.Clear(forcePerMotor, 0, forcePerMotor.Length);
        }

        protected float getForceOfMotor(int nGamepad, VibrationMotor ev)
        {
            if (nGamepad < 0 || nGamepad >= MaxGamepads)
                return 0;

            return forcePerMotor[nGamepad * MotorsPerGamepad + (int)ev];
        }

        protected struct VibrationEvent
        {
            public int gamepad;
            public VibrationMotor motor;
            public float initialForce;
            public float midForce;
            public float finalForce;
            public int startMilis;
            public int midMilis;
            public int endMilis;

            public float calculateForceForEvent(int currentMilis)
            {
                // Before midMilis the force moves from initialForce toward midForce; after it, the
                // force moves from midForce toward finalForce.
                if (currentMilis < midMilis)
                    return Tools.lerp(initialForce, midForce, startMilis, midMilis, currentMilis);

                return Tools.lerp(midForce, finalForce, midMilis, endMilis, currentMilis);
            }
        }
    }

}
