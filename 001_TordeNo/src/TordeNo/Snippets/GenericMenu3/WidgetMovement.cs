/*
 * Turns elapsed time into a widget position. WidgetMovement exposes the position and end queries,
 * and WidgetMovementStraight goes from start to end over movementTime seconds beginning at
 * startTime. Progress is shaped by an easing function that defaults to Easing.Linear.
 * movementEnded reports only the outcome of the latest getPosition call.
 */
using Microsoft.Xna.Framework;

namespace Snippets.GenericMenu3
{
    abstract class WidgetMovement
    {
        public abstract Vector2 getPosition(float time);

        public abstract bool movementEnded();
    }

    class WidgetMovementStraight : WidgetMovement
    {
        Vector2 start;
        Vector2 end;

        float movementTime;
        float startTime;

        /// <summary>
        /// Set only by getPosition; false until a call reaches the end.
        /// </summary>
        bool _movementEnded;

        Easing.EasingFunction easingFunc = null;

        public WidgetMovementStraight(Vector2 start, Vector2 end, float movementTime, float startTime, Easing.EasingFunction easingFunc = null)
        {
            this.start = start;
            this.end = end;
            this.movementTime = movementTime;
            this.startTime = startTime;
            this.easingFunc = easingFunc;

            if (easingFunc == null)
                this.easingFunc = Easing.Linear;
        }

        /// <summary>
        /// Before startTime it stays at start; from startTime plus movementTime on it stays at end.
        /// In between, each axis is eased by scale; for example, startTime 1, movementTime 2 and
        /// time 2 give scale 0.5.
        /// </summary>
        public override Vector2 getPosition(float time)
        {
            if (time < startTime)
            {
                _movementEnded = false;
                return start;
            }

            time -= startTime;

            // A movementTime of 0 is caught here at or after startTime, so the division below
            // never divides by zero.
            if (time >= movementTime)
            {
                _movementEnded = true;
                return end;
            }

            var scale = time / movementTime;

            Vector2 result;
            result.X = (float)easingFunc(scale, start.X, end.X - start.X);
            result.Y = (float)easingFunc(scale, start.Y, end.Y - start.Y);

            _movementEnded = false;
            return result;
        }

        public override bool movementEnded()
        {
            return _movementEnded;
        }

        public Vector2 getStartPos()
        {
            return start;
        }

        public Vector2 getTargetPos()
        {
            return end;
        }

        public float getStartTime()
        {
            return startTime;
        }
    }
}
