/*
 * Flag pairs a country code string with an XNA Rectangle; the constructor only stores the two
 * values, and nothing else here reads them.
 */
using AdBuddizBinding;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;
using System.Xml.Serialization;

namespace TordeNo
{
    class Flag
    {
        public string countryCode;
        public Rectangle rect;

        public Flag(string _countryCode, Rectangle _rect)
        {
            countryCode = _countryCode;
            rect = _rect;
        }
    }



}
