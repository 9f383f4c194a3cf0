using Microsoft.Xna.Framework;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo;
using Vector2 = Microsoft.Xna.Framework.Vector2;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Snippets.GamePads;


namespace Snippets
{
	/// <summary>
	/// Holds pad cursor state that is saved when another menu covers this one and restored when
	/// this menu becomes current again through back().
	/// </summary>
	abstract class GenericMenu
	{
		GenericMenuPadControlStatus padStatus;
		
		protected float menuTime;

		public abstract void Initialize();
		public abstract void Draw(TordeNoTime gameTime);

		public virtual void OnActivated(bool activatedWithBackButton)
		{
			TrackerManager.update(true);

			if (activatedWithBackButton)
			{
				GenericMenuPadControl.loadPadControlStatus(padStatus);
			}
		}
		public virtual void OnDeactivated(bool activatedWithBackButton)
		{
			if  (!activatedWithBackButton)
			{
				// Saved only on forward navigation. back() passes true to the menu being removed,
				// so its state is not kept.
				padStatus = GenericMenuPadControl.savePadControlStatus();
			}
		}

		public virtual void Update(TordeNoTime gameTime)
		{
			menuTime += gameTime.secondsThisFrame;
		}
	}

	class GenericMenuManager
	{
		const int MaxStackedMenus = 16;

		GenericMenu [] menuStack = new GenericMenu[MaxStackedMenus];
		int currentMenu = 0;

		/// <summary>
		/// Deletes all the menus
		/// </summary>
		public void clear()
		{
			// Only resets the count. No OnDeactivated is called, and the old references stay in
			// the array until they are overwritten.
			currentMenu = 0;
		}
		/// <summary>
		/// Adds a new menu as head of the stack (current menu)
		/// This function should only be called at the moment of creation so that we don't need to delete child menus
		/// </summary>
		public void addMenu(GenericMenu menu, bool skipDeactivationSequence = false)
		{
			// Once 16 menus are stacked, the new menu is dropped without being initialized or
			// activated.
			if (currentMenu >= MaxStackedMenus)
				return;

			// The covered menu saves its pad cursor before the new one can move it.
			if (currentMenu > 0) menuStack[currentMenu - 1].OnDeactivated(false);
			menuStack[currentMenu++] = menu;
			menu.Initialize();
			menu.OnActivated(false);
		}
		/// <summary>
		/// Replaces the current menu and deselects the previous one
		/// </summary>
		public void replaceMenu(GenericMenu menu)
		{
			if (currentMenu >= MaxStackedMenus)
				return;
			
			if (currentMenu <= 0)
			{
				addMenu(menu);
				return;
			}
			// Overwrites the head slot in place, so the stack depth is unchanged.
			currentMenu--;
			menuStack[currentMenu].OnDeactivated(false);
			menuStack[currentMenu++] = menu;
			menu.Initialize();
		}
		/// <summary>
		/// Goes back to the previous menu
		/// </summary>
		/// <returns>TRUE if we are still inside a menu, FALSE if we are out of any menu.</returns>
		public bool back()
		{
			if (currentMenu <= 0)
			{
				return false;
			}
			currentMenu --;
			menuStack[currentMenu].OnDeactivated(true);
			if (currentMenu > 0)
			{
				menuStack[currentMenu - 1].OnActivated(true);
			}
			// False both when the last menu has just been popped and when the stack was already
			// empty.
			return currentMenu > 0;
		}

		public GenericMenu getCurrentMenu()
		{
			if (currentMenu <= 0)
			{
				return null;
			}
			return menuStack[currentMenu - 1];
		}

		public void Update(TordeNoTime gameTime)
		{
			if (currentMenu <= 0)
				return;

			menuStack[currentMenu - 1].Update(gameTime);
		}
		public void Draw(TordeNoTime gameTime)
		{
			if (currentMenu <= 0)
				return;

			menuStack[currentMenu - 1].Draw(gameTime);
		}

	}
}
