/*
 * Two scenery objects: one draws an optional 3D model tinted by the environment color at its
 * position, and the other accepts hits but takes no damage.
 */
using System.Xml.Serialization;
using Snippets;
using Microsoft.Xna.Framework;

namespace TordeNo
{
    class DecorativeObject : GameObject, IModel3DObject
    {
        public DorrarenModel model3D;

        public bool draw3DModel()
        {
            // Without a model, nothing is drawn and false is returned.
            if (model3D == null) return false;
            Color c = GameClass.getEnvironmentColorAt(position.X, position.Y, false);
            GameClass.debugDrawModel(model3D, position.asVector3(), Matrix.CreateScale(1f), c, null);
            return true;
        }
    }
    class DecorativeObjectHittable : GameObject, IReceiveDamage
    {
        public float receiveDamage(Vector2 hitPos, IngameLiveThing attacker, float damage)
        {
            // Absorbs every hit and reports zero damage dealt.
            return 0;
        }
    }
}
