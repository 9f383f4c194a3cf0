/*
 * Subscribes to the draw and update events of a TordeNoTime instance and adds kgt.secondsThisFrame
 * to a separate counter for each, keeping the previous value alongside, while timePassed and
 * timeJustPassed read whichever counter matches kgt.isRunningOnUpdate().
 */
using Snippets;

namespace Snippets {
    // Class that counts time for draw and update KGT cycles
    public class TimeCounter {
        private float lastTimeDraw;
        private float lastTimeUpdate;
        private float currentTimeDraw;
        private float currentTimeUpdate;
        float maxActiveTime;
        TordeNoTime kgt;
        
        public TimeCounter(TordeNoTime kgt, float maxActiveTime = 20.0f) {
            this.kgt = kgt;
            this.maxActiveTime = maxActiveTime;
            kgt.OnDrawStart += OnDrawStart;
            kgt.OnUpdateStart += OnUpdateStart;
        }

        void OnUpdateStart(TordeNoTime kgt) {
            lastTimeUpdate = currentTimeUpdate;
            currentTimeUpdate += kgt.secondsThisFrame;
            
            // Past maxActiveTime seconds of update time both handlers detach and both counters
            // freeze; 0 or less keeps them attached.
            if(maxActiveTime > 0 && currentTimeUpdate > maxActiveTime) {
                removeHandlers();
            }
        }

        void OnDrawStart(TordeNoTime kgt) {
            lastTimeDraw = currentTimeDraw;
            currentTimeDraw += kgt.secondsThisFrame;
        }

        public void removeHandlers() {
            kgt.OnDrawStart -= OnDrawStart;
            kgt.OnUpdateStart -= OnUpdateStart;
        }


        public void reset() {
            currentTimeDraw = currentTimeUpdate = 0; 
        }

        public double timePassed() {
            if (kgt.isRunningOnUpdate()) {
                return currentTimeUpdate;
            }

            return currentTimeDraw;
        }

        public bool timeJustPassed(float time) {
            if (kgt.isRunningOnUpdate()) {
                // True only on the frame whose step crossed time: with time 2, last 1.98 and
                // current 2.01 give true, and the next frame gives false.
                if(currentTimeUpdate > time && lastTimeUpdate < time) {
                    return true;
                }
                return false;
            }

            if (currentTimeDraw > time && lastTimeDraw < time) {
                return true;
            }
            return false;
        }
    }
    }
