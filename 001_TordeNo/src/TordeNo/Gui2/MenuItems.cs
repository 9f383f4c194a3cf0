/*
 * Holds an ordered, publicly exposed list of GuiElement objects. Add appends to it and Clear
 * empties it.
 */
using System.Collections.Generic;

namespace TordeNo.Gui2
{
    class MenuItems
    {
        public List<GuiElement> itemList = new List<GuiElement>();

        public void Clear()
        {
            itemList.Clear();
        }

        public void Add(GuiElement elem)
        {
            itemList.Add(elem);
        }
    }

}
