/*
 * Defines the status and easing-method enums and the abstract base for menu widgets. Each widget
 * carries an id, a position, a selectable flag and a status whose timer restarts whenever a status
 * is assigned. Update only advances that timer. updateTime counts the timer up while Starting and
 * down in every other status, setting Hidden at zero. Subclasses supply getRect and may extend
 * Draw, which prints the id when the static debugDraw flag is on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Snippets;

namespace Snippets.GenericMenu3
{
    enum WidgetMovementMethod
    {
        Linear,
        EaseIn,
        EaseOut,
    }

    enum GenericMenuStatus
    {
        Starting,
        Stand,
        Hiding,
        Hidden,
        MouseOver,
    }

    abstract class Widget
    {
        public string id = "";
        static public bool debugDraw = false;
        protected Vector2 pos;
        /// <summary>
        /// The value 0 is Starting.
        /// </summary>
        GenericMenuStatus _status = 0;
        protected float timeInThisStatus = 0;

        public bool selectable = false;

        // this is a base-class for all widgets, used to do the most simple widgets
        // (like a label)

        public Vector2 Pos
        {
            get { return pos; }
        }

        public GenericMenuStatus status
        {
            // Any assignment zeroes the timer, even assigning the status the widget already has.
            set
            {
                timeInThisStatus = 0;
                _status = value;
            }
            get
            {
                return _status;
            }
        }

        // Provide default implementations for a number of functions
        public virtual void Draw(SpriteBatch sb)
        {
            // draw debug the id, if active
            if (debugDraw)
            {
                TordeNo.g.defaultFont.print(sb, pos.X, pos.Y, string.Format("ID={0}", id));
            }
        }

        public virtual void Update(GenericMenu owner, float deltaTime)
        {
            timeInThisStatus += deltaTime;
        }

        public void forceStatusHidden()
        {
            status = GenericMenuStatus.Hidden;
        }

        public void show()
        {
            status = GenericMenuStatus.Starting;
        }

        /// <summary>
        /// Hidden and Hiding are left as they are, so repeated calls do not restart the timer.
        /// </summary>
        public void hide()
        {
            if (status == GenericMenuStatus.Hidden)
                return;

            if (status != GenericMenuStatus.Hiding)
                status = GenericMenuStatus.Hiding;
        }

        // used by standard menus. Returns the time 
        protected float updateTime(float deltaTime)
        {
            // handle time logic
            switch (status)
            {
                case GenericMenuStatus.Starting:
                    {
                        timeInThisStatus += deltaTime;
                        break;
                    }
                default:
                    {
                        // Covers Stand, Hiding, Hidden and MouseOver. Because hide() zeroes the
                        // timer, the first call reaches zero and sets Hidden unless setTime
                        // restores a value first; after setTime(0.4) the count-down lasts 0.4
                        // seconds.
                        timeInThisStatus -= deltaTime;
                        if (timeInThisStatus <= 0)
                        {
                            status = GenericMenuStatus.Hidden;
                        }
                        break;
                    }
            }

            // Once Hidden is set the setter has zeroed the timer, so 0 is returned.
            return timeInThisStatus;
        }

        public void setTime(float time)
        {
            timeInThisStatus = time;
        }

        /// <summary>
        /// Bounds of the widget, supplied by each subclass.
        /// </summary>
        public abstract Rectangle getRect();
    }
}
