/*
 * Keeps a fixed stack of at most 16 menus in which only the top one is updated and drawn as
 * active. A menu that is covered, replaced or popped is moved to a hiding list so its exit
 * sequence can finish playing. addMenu, replaceMenu and back deactivate the outgoing top menu and
 * queue it as hiding. A menu that is pushed is initialized, activated and updated with zero time.
 * Update ticks each hiding menu until its status leaves Hiding, and Draw paints those menus before
 * the current one.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Snippets;
using Snippets.AchievementList;
using Microsoft.Xna.Framework.Input.Touch;

namespace Snippets.GenericMenu3
{
    class GenericMenuManager
    {
        // this just saves us from a dumb error where the menu stack is too high,
        // causing a crash.
        private const int MaxStackedMenus = 16;

        /// <summary>
        /// Slots 0 to currentMenu-1 hold live menus; the top is at currentMenu-1.
        /// </summary>
        protected GenericMenu[] menuStack = new GenericMenu[MaxStackedMenus];
        /// <summary>
        /// A count rather than an index; 0 means the stack is empty.
        /// </summary>
        protected int currentMenu = 0;

        // menus that are playing their hiding sequence
        protected List<GenericMenu> menusHiding = new List<GenericMenu>();

        /// <summary>
        /// Empties the stack without calling OnDeactivated, so no hiding sequence plays; old slots
        /// stay filled until overwritten.
        /// </summary>
        public void clear()
        {
            currentMenu = 0;
            menusHiding.Clear();
        }

        public void addMenu(GenericMenu menu, bool skipDeactivationSequence = false)
        {
            // only add the menu if we have stack space
            if (currentMenu >= MaxStackedMenus)
                return;

            // With skipDeactivationSequence the previous top stays beneath in the stack without
            // being deactivated or queued as hiding; when the stack already holds 16 menus the new
            // menu is silently dropped.
            if (currentMenu > 0 && !skipDeactivationSequence)
            {
                menuStack[currentMenu - 1].OnDeactivated(false);
                menusHiding.Add(menuStack[currentMenu - 1]);
            }

            menuStack[currentMenu++] = menu;
            menu.Initialize();
            menu.OnActivated(false);
            // Gives the new menu one step with zero elapsed time right away instead of waiting for
            // the next Update.
            menu.Update(0);
        }

        /// <summary>
        /// Swaps the top menu for a new one at the same depth, so the count is unchanged; with
        /// three menus, slot 2 is replaced. When the count is 16 it returns without change.
        /// </summary>
        public void replaceMenu(GenericMenu menu)
        {
            // only overwrite the menu if we have stack space
            if (currentMenu >= MaxStackedMenus)
                return;

            // if this won't actually work becuase we have no menus, just add it normally
            if (currentMenu <= 0)
            {
                addMenu(menu);
                return;
            }

            currentMenu--;
            menuStack[currentMenu].OnDeactivated(false);
            menusHiding.Add(menuStack[currentMenu]);

            // The decrement above plus this post-increment restore the original count.
            menuStack[currentMenu++] = menu;
            menu.Initialize();
            menu.OnActivated(false);
            menu.Update(0);
        }

        /// <summary>
        /// Returns true only if a menu remains to show after the pop. It returns false if the stack
        /// was already empty. Unlike add and replace, it passes true to OnDeactivated and
        /// OnActivated.
        /// </summary>
        public bool back()
        {
            if (currentMenu <= 0)
                return false;

            currentMenu--;
            menuStack[currentMenu].OnDeactivated(true);
            menusHiding.Add(menuStack[currentMenu]);
            // The popped menu lives on only in menusHiding once its slot is cleared.
            menuStack[currentMenu] = null;
            if (currentMenu > 0)
            {
                menuStack[currentMenu - 1].OnActivated(true);
            }

            return (currentMenu > 0);
        }

        public GenericMenu getCurrentMenu()
        {
            if (currentMenu <= 0)
                return null;

            return menuStack[currentMenu - 1];
        }

        public void Update(TordeNoTime gameTime)
        {
            // Walks backwards so that RemoveAt does not skip the following entry; a menu leaves
            // the list once its status is anything but Hiding.
            for (int i = menusHiding.Count - 1; i >= 0; --i)
            {
                menusHiding[i].Update(gameTime.secondsThisFrame);

                if (menusHiding[i].getStatus() != GenericMenuStatus.Hiding)
                    menusHiding.RemoveAt(i);
            }

            if (currentMenu > 0)
            {
                menuStack[currentMenu - 1].Update(gameTime.secondsThisFrame);
            }
        }

        public virtual void Draw(TordeNoTime gameTime)
        {
            // hiding menus drawn first
            for (int i = menusHiding.Count - 1; i >= 0; --i)
            {
                menusHiding[i].Draw(gameTime);
            }

            if (currentMenu > 0)
            {
                menuStack[currentMenu - 1].Draw(gameTime);
            }
        }
    }
}
