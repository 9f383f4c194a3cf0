/*
 * Adds nothing to GameObject; it is a distinct type with no members of its own.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{   
    class PlayerStart : GameObject
    {

    }
}
