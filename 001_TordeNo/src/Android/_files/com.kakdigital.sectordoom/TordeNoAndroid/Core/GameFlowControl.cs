/*
 * Sets the tutorial index to newIndex, never moving it backward, and always counts as picked.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    class GameFlowControl : GameObject, IPickable
    {
        public int newIndex;
        
        public bool pick(IngameLiveThing picker)
        {
            if (Tutorial.currentIndex < newIndex)
                Tutorial.currentIndex = newIndex;
            return true;
        }
    }
}
