using System;
using Microsoft.Xna.Framework.Graphics;
using Snippets;


namespace TordeNo
{
    [System.Diagnostics.DebuggerDisplay("{DebugInfo}")]
    class OnlinePlayer
    {
        public bool used = false;
        public bool disconnected = false;
        public bool isMe = false;
        public bool isMaster = false;
        public string id;
        public string name;
        public int score;
        public float timeLeft;
#if BRICK_BREAKER
        public RenderTarget2D renderTarget;
        public OnlineLevelMap levelMap;
#endif
        public string platform;
        public int lastComms;

        public string DebugInfo
        {
            get
            {
                string st = "";
                if (!used)
                    return "Unused";
                if (isMe)
                    st += "Me ";
                if (isMaster)
                    st += "Master ";
                st += String.Format("score {0} timeLeft {1} id {2} name {3}", score, timeLeft, id, name);
                
                return st;
            }
        }



#if BRICK_BREAKER
        public OnlinePlayer()
        {
            levelMap = new OnlineLevelMap();
        }

        public void updateRenderTarget()
        {
            if (renderTarget == null)
                renderTarget = new RenderTarget2D(g.GraphicsDevice, 44, 64);
            levelMap.render(renderTarget);
        }
#endif

    }
}
