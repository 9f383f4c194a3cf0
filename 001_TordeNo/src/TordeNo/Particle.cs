/*
 * A pooled particle that fades, moves and emits textured quads into a shared batch. initialize
 * binds it to a texture's batch and marks it used. update advances its age, fades its alpha and
 * moves it, with optional gravity. draw chooses the quad layout by type: facing the player, flat
 * on the floor, or along particleDirection. The particle frees its slot by clearing used when its
 * alpha runs out, when the explosion sprite lookup fails, or when a flash is 0.2 s old. draw
 * stores the quad's width vector in lastRight, and the next update moves the particle sideways
 * along it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
    public class Particle : object
    {
        /// <summary>
        /// Slot flag: set by initialize and cleared when the particle expires.
        /// </summary>
        public bool used;
        public float scale = 1.0f;
        public float alpha = 1.0f;

        public ParticleType type;


        public Rectangle srcRect;
        public Vector3 position;
        /// <summary>
        /// Scaled width vector of the last drawn quad; it is zero until the first draw, so there is
        /// no sideways motion before that.
        /// </summary>
        Vector3 lastRight;
        /// <summary>
        /// Reciprocal texture size, used to turn pixel rectangles into UVs.
        /// </summary>
        float iTexWidth;
        float iTexHeight;
        float viewBias;
        /// <summary>
        /// Alpha lost per second: setDisappearTime(2) gives 0.5, so a particle at full alpha fades
        /// out in 2 s.
        /// </summary>
        public float inverseAlphaDisappearTime;
        public float speedX;
        public float speedY;
        public float timeLived;
        public bool affectGravity;
        public Color color = Color.White;

        public Vector2 particleDirection;
        /// <summary>
        /// -1 means no flash sprite has been chosen yet.
        /// </summary>
        public int flashIndex = -1; 


        public bool twoSided; 

        public QuadBatchAlpha batch;


        /// <summary>
        /// Resets only the age and the used flag; alpha, scale, speeds and type must be set by the
        /// caller when a slot is reused.
        /// </summary>
        public void initialize(MultiQuadBatch<QuadBatchAlpha>mqba , Texture2D tex)
        {
            batch = mqba.getBatch(tex);
            iTexWidth = 1.0f / tex.Width;
            iTexHeight = 1.0f / tex.Height;
            timeLived = 0.0f;
            used = true; 
        }

        public void setDisappearTime(float time)
        {
            inverseAlphaDisappearTime = 1.0f / time; 
        }

        public void setViewBias(float val)
        {
            viewBias = val; 
        }

        public void update(TordeNoTime kgt )
        {

            timeLived += kgt.secondsThisFrame;

            // update alpha
            alpha -= inverseAlphaDisappearTime * kgt.secondsThisFrame;
            // Once alpha drops below zero, the slot is freed and the particle does not move this
            // frame.
            if (alpha < 0.0f)
            {
                alpha = 0.0f;
                used = false;
                return; 
            }

            // update position 
            position += this.lastRight * speedX * kgt.secondsThisFrame;
            position.Y += speedY * kgt.secondsThisFrame;

            if (affectGravity)
            {
                // Gravity keeps lowering speedY while Y is clamped at the floor; drawBlood treats
                // Y ≤ 0 as lying on the floor.
                speedY -= 9.8f * kgt.secondsThisFrame;

                if (position.Y < 0.0f)
                {
                    position.Y = 0.0f;
                }

            }
            
        }

        public void draw(TordeNoTime kgt)
        {

            switch (type)
            {
                case ParticleType.Explosion1:
                    drawExplosion1(kgt);
                    break;
                case ParticleType.Blood:
                    drawBlood(kgt);
                    break;
                case ParticleType.FireFlash:
                    drawFlash(kgt); 
                    break;

                default:
                    doDraw(kgt, srcRect);
                    break;

            }
        }

        void drawBlood(TordeNoTime kgt)
        {
            // Blood mode 2 hides blood, though the particle still updates. Mode 0 uses the vblood
            // atlas and other modes use blood. Entries 0, 1 and 2 are used by height and entry 3
            // on the floor.
            if (g.cfg.bloodMode == 2)
            {
                return; 
            }

            this.color = Color.White; 
            Rectangle[] bloodAtlas = ParticleRect.blood;
            if (g.cfg.bloodMode == 0)
            {
                bloodAtlas = ParticleRect.vblood;
            }


            Rectangle bloodRect = bloodAtlas[0]; 
            
            if (position.Y <= 0.0f)
            {
                // floor blood
                this.speedX = 0.0f;

                // On the floor the particle stops sliding, loses a further 0.03 alpha per second
                // and grows 0.12 scale per second. This runs in draw, so it only happens while the
                // particle is being drawn.
                bloodRect = bloodAtlas[3];
                this.alpha -= 0.03f * kgt.secondsThisFrame;
                this.scale += 0.03f * kgt.secondsThisFrame * 4.0f;
                if (alpha < 0.0f) alpha = 0.0f;
                doDrawOverFloor(kgt, bloodRect);
                return;                
            }
            else if (position.Y < 0.2f)
            {
                bloodRect = bloodAtlas[2]; 
            }
            else if (position.Y < 0.4f)
            {
                bloodRect = bloodAtlas[1];
            }
           
            doDraw(kgt, bloodRect);
            
        }

        
        void drawExplosion1(TordeNoTime kgt)
        {

            // The animation runs over 1 second: with 16 sprites, an age of 0.5 s picks sprite 8.
            // When no atlas entry is returned, the particle ends.
            float totalTime = 1.0f;
            int totalSpriteNumber = g.tex.explosion1TexPack.getNumSprites();
            int spriteNumber = (int)(timeLived / totalTime * totalSpriteNumber);
            AtlasInfo rectAi = g.tex.explosion1TexPack.getAtlasInfoByIndex(spriteNumber);
            if (rectAi == null)
            {
                used = false;
                return; 
            }

            doDraw(kgt, rectAi.rect);

            
        }

        void drawFlash(TordeNoTime kgt)
        {
            // The sprite is chosen once and kept; index 1 is then mapped to 0.
            if (flashIndex == -1) flashIndex = Snippets.cpp.randBetween(0, 5); 

            if (this.flashIndex == 1) // fire really weird
            {
                flashIndex = 0;
            }
            Rectangle flashRect = WeaponRect.flash[this.flashIndex].rect;
            doDrawNoViewAlign(kgt, flashRect);

            // A flash lives 0.2 s whatever its alpha, and is still drawn on the frame it expires.
            if (timeLived > 0.2f)
            {
                used = false;
            }

        }


        /// <summary>
        /// Billboards the quad toward the player. The centre moves viewBias along that direction,
        /// and the width runs along cross(direction, up). Each side is pixels × scale / 512 in
        /// world units, so a 128-pixel-wide rect at scale 1 is 0.25 wide.
        /// </summary>
        protected void doDraw(TordeNoTime kgt, Rectangle texUV)
        {
            // vertex 
            Vector3 pos = this.position;
            Vector3 dirToPlayer = g.player.position.asVector3() - pos;
            dirToPlayer.Normalize();

            pos += viewBias * dirToPlayer;

            Vector3 right = Vector3.Cross(dirToPlayer, Vector3.Up);
            right.Normalize();

            Vector3 derScaled = right * (this.scale) * (float)texUV.Width / 512.0f;
            Vector3 supScaled = new Vector3(0.0f, 1.0f, 0.0f) * (this.scale) * (float)texUV.Height / 512.0f;

            Color color = this.color;
            color.A = (byte)(this.alpha * 255.0f);

            // UVs are the rect's pixel corners times the reciprocal size; for example x 64 and
            // width 64 on a 256 texture give u from 0.25 to 0.5. The vertices below use the same
            // corner order.
            Vector2 uv0 = new Vector2((texUV.X + texUV.Width) * iTexWidth, (texUV.Y + texUV.Height) * iTexHeight);
            Vector2 uv1 = new Vector2(texUV.X * iTexWidth, (texUV.Y + texUV.Height) * iTexHeight);
            Vector2 uv2 = new Vector2(texUV.X * iTexWidth, texUV.Y * iTexHeight);
            Vector2 uv3 = new Vector2((texUV.X + texUV.Width) * iTexWidth, texUV.Y * iTexHeight);
          
            batch.addVertex(pos - derScaled * 0.5f - supScaled * 0.5f, uv0, color);
            batch.addVertex(pos + derScaled * 0.5f - supScaled * 0.5f, uv1, color);
            batch.addVertex(pos + derScaled * 0.5f + supScaled * 0.5f, uv2, color);
            batch.addVertex(pos - derScaled * 0.5f + supScaled * 0.5f, uv3, color);

            lastRight = derScaled;
        }

        /// <summary>
        /// Lays the quad flat, 0.01 above the floor, with width along X and height along Z,
        /// whatever the viewer's position.
        /// </summary>
        protected void doDrawOverFloor(TordeNoTime kgt, Rectangle texUV)
        {
            // vertex 
            Vector3 pos = position + new Vector3(0.0f, 0.01f, 0.0f);
            Vector3 derScaled = new Vector3(1.0f, 0.0f, 0.0f) * (this.scale) * (float)texUV.Width / 512.0f;
            Vector3 supScaled = new Vector3(0.0f, 0.0f, 1.0f) * (this.scale) * (float)texUV.Height / 512.0f;

            Color color = this.color;
            color.A = (byte)(this.alpha * 255.0f);

            Vector2 uv0 = new Vector2((texUV.X + texUV.Width) * iTexWidth, (texUV.Y + texUV.Height) * iTexHeight);
            Vector2 uv1 = new Vector2(texUV.X * iTexWidth, (texUV.Y + texUV.Height) * iTexHeight);
            Vector2 uv2 = new Vector2(texUV.X * iTexWidth, texUV.Y * iTexHeight);
            Vector2 uv3 = new Vector2((texUV.X + texUV.Width) * iTexWidth, texUV.Y * iTexHeight);
          
            batch.addVertex(pos - derScaled * 0.5f - supScaled * 0.5f, uv0, color);
            batch.addVertex(pos + derScaled * 0.5f - supScaled * 0.5f, uv1, color);
            batch.addVertex(pos + derScaled * 0.5f + supScaled * 0.5f, uv2, color);
            batch.addVertex(pos - derScaled * 0.5f + supScaled * 0.5f, uv3, color);

            lastRight = derScaled;
        }


        /// <summary>
        /// Like doDraw, but the quad faces particleDirection (in the XZ plane) instead of the
        /// player.
        /// </summary>
        protected void doDrawNoViewAlign(TordeNoTime kgt, Rectangle texUV)
        {
            // vertex 
            Vector3 pos = this.position;
            Vector3 dirToPlayer = new Vector3(particleDirection.X, 0.0f, particleDirection.Y);
            dirToPlayer.Normalize();

            pos += viewBias * dirToPlayer;

            Vector3 right = Vector3.Cross(dirToPlayer, Vector3.Up);
            right.Normalize();

            Vector3 derScaled = right * (this.scale) * (float)texUV.Width / 512.0f;
            Vector3 supScaled = new Vector3(0.0f, 1.0f, 0.0f) * (this.scale) * (float)texUV.Height / 512.0f;

            Color color = this.color;
            color.A = (byte)(this.alpha * 255.0f);

            Vector2 uv0 = new Vector2((texUV.X + texUV.Width) * iTexWidth, (texUV.Y + texUV.Height) * iTexHeight);
            Vector2 uv1 = new Vector2(texUV.X * iTexWidth, (texUV.Y + texUV.Height) * iTexHeight);
            Vector2 uv2 = new Vector2(texUV.X * iTexWidth, texUV.Y * iTexHeight);
            Vector2 uv3 = new Vector2((texUV.X + texUV.Width) * iTexWidth, texUV.Y * iTexHeight);
           
            

            batch.addVertex(pos - derScaled * 0.5f - supScaled * 0.5f, uv0, color);
            batch.addVertex(pos + derScaled * 0.5f - supScaled * 0.5f, uv1, color);
            batch.addVertex(pos + derScaled * 0.5f + supScaled * 0.5f, uv2, color);
            batch.addVertex(pos - derScaled * 0.5f + supScaled * 0.5f, uv3, color);

            // Repeats the four corners in reverse order so the quad also shows from behind when
            // back faces are culled.
            if (twoSided)
            {
                batch.addVertex(pos - derScaled * 0.5f + supScaled * 0.5f, uv3, color);
                batch.addVertex(pos + derScaled * 0.5f + supScaled * 0.5f, uv2, color);
                batch.addVertex(pos + derScaled * 0.5f - supScaled * 0.5f, uv1, color);
                batch.addVertex(pos - derScaled * 0.5f - supScaled * 0.5f, uv0, color);
            
            }

            lastRight = derScaled;
        }

    }
}
