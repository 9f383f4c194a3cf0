/*
 * Draws the in-game touch HUD and, in multiplayer, the other players' animated models with
 * floating name labels. draw either takes the rail-mode path or draws the standard action or
 * weapon, fire and movement controls. The rail-mode path stores each drawn button's screen
 * rectangle in Control fields so touches can be tested against the same areas.
 * MultiplayerRender.initialize must run before render: it prints every player name into its own
 * 32-pixel row of an offscreen texture, and renderPlayerName later samples that row by player list
 * index. During render, the shared currentRenderedPlayer tells the shader callback which player's
 * alpha and light to apply.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
    public static class HUDRender
    {
        public static void draw()
        {
            // Rail mode returns early, so the standard controls and tutorial help below are not
            // drawn in that mode, and its HUD is hidden while any in-game menu is open.
            if (pcfg.railModeVersion)
            {
                if (g.partida.ingameMenu == IngameMenuType.None)
                {
                    drawHUDRailMode();
                }

                return;
            }


            // When a touch action is available or forced, the action button is drawn instead of
            // the weapon-change menu; that menu is also skipped while a menu is open or the level
            // needs a tutorial.
            if (Control.isTouchActionAvailable() || g.forceActionButton)
            {
                GTools.drawActionButton(64);
            }
            else if (g.partida.ingameMenu == IngameMenuType.None && !Tutorial.levelRequiresTutorial()) 
            {
                WeaponManager.drawChangeWeaponIngameMenu();
            }

            

            GTools.drawFireButton(64);
            GTools.drawMovementVPad(64);

            // Low ammo or HP help appears only in city 0, levels 0 to 3, with no menu open.
            if (g.partida.ingameMenu == IngameMenuType.None && g.partida.nCity == 0 && g.partida.nLevel < 4)
            {
                Tutorial.showHelpOnLowAmmoOrHP();
            }
        }

        static void drawHUDRailMode()
        {
            int s = 80;

            WeaponManager.drawChangeWeaponIngameMenu();
            
            Rectangle mr = MenuGfx.walkBtn;
            

            // A negative rail speed shows the walk-back icon in the main walk slot.
            if (Control.railSpeed < 0)
            {
                mr = MenuGfx.walkBackBtn;
            }

            // With s = 80 the walk button is 80x80, centered 60 pixels left of the GUI's right
            // edge, with its top at y 85.
            Rectangle dst = new Rectangle(g.guiWidth - 60 - s / 2, 85, s, s);
            g.spriteBatch.Draw(g.img.menuTexture, dst, mr, Color.White);
            Control.rs_WalkRect = dst;

            if(Control.railSpeed!=0)
            {
                Rectangle srcStopSign = MenuGfx.stopSignBtn;
                // The stop sign uses the factor that maps the current walk icon's source width to
                // 80 pixels; e.g. a 160-wide source gives 0.5, so a 100x120 stop sign becomes
                // 50x60.
                float scalingFactor = (float)s / (float)mr.Width;
                int w = (int)(srcStopSign.Width * scalingFactor);
                int h = (int)(srcStopSign.Height * scalingFactor);

                dst = new Rectangle(g.guiWidth - 60 - w / 2, 125, w, h);
                g.spriteBatch.Draw(g.img.menuTexture, dst, srcStopSign, Color.White);
            }

            // At half size (40x40) the small back button sits at guiWidth - 170, y 104, and its
            // rectangle becomes the walk-back touch area.
            if (Control.railSpeed>=0 && Control.canMoveBackwards())
            {
                mr = MenuGfx.walkBackBtn;
                dst = new Rectangle(g.guiWidth - 60 - (s / 4)-90, 104, s/2, s/2);
                g.spriteBatch.Draw(g.img.menuTexture, dst, mr, Color.White);
                Control.rs_WalkBackRect = dst;
            }

            // Reset every frame so an action rectangle from an earlier frame cannot catch touches
            // when no action is available.
            Control.rs_Action = default(Rectangle);

            if (Control.isTouchActionAvailable())
            {
                mr = MenuGfx.openDoorBtn;
                s = 96;
                dst = new Rectangle(g.guiWidth / 2 - s / 2, g.guiHeight / 2 - s / 2, s, s);
                g.spriteBatch.Draw(g.img.menuTexture, dst, mr, Color.White);
                Control.rs_Action = dst;
                // Inflate grows the 96x96 centered rectangle by 50 pixels per side horizontally
                // and 35 vertically, giving a 196x166 touch area around the icon.
                Control.rs_Action.Inflate(50, 35);
            }

            mr = MenuGfx.pickItemsBtn;
            s = 112;
            // Half of 112 gives a 56x56 pick-items button near the left edge.
            dst = new Rectangle(12, 175, s/2, s/2);
            g.spriteBatch.Draw(g.img.menuTexture, dst, mr, Color.White);
            Control.rs_PickItems = dst;

            mr = MenuGfx.shootBtn;
            s = 96;
            // The 96x96 fire button's bottom edge sits 30 pixels above the bottom-left corner.
            dst = new Rectangle(10, g.guiHeight - s - 30, s, s);
            g.spriteBatch.Draw(g.img.menuTexture, dst, mr, Color.White);
            Control.rs_Fire = dst;
        }
    }



    public static class MultiplayerRender
    {
        /// <summary>
        /// Set by renderPlayer before each model draw and read by the shader callback, which
        /// receives no player argument.
        /// </summary>
        static MPPlayer currentRenderedPlayer = null;
        static Snippets.QuadBatch textQuadBatch = null;

        static Snippets.DorrarenModel.ShaderSetupCallback shaderCallback = new Snippets.DorrarenModel.ShaderSetupCallback(shaderSetup_dontCallDirectly);
        /// <summary>
        /// True once textQuadBatch.begin has run this frame; render clears it first and ends the
        /// batch only if it was set.
        /// </summary>
        static bool tqbInited = false;
        /// <summary>
        /// Holds one 32-pixel-tall name row per player, in playerList order.
        /// </summary>
        static RenderTarget2D nameRenderTarget = null;

        public static void initialize()
        {
            int id = getNearestPowerOf2(g.multiplayer.playerList.Count * 32);
            id = 256;
            // The target is 256x256, giving room for eight 32-pixel rows, one each for list
            // indices 0 to 7.
            nameRenderTarget = new RenderTarget2D(g.GraphicsDevice, 256, id);
            g.GraphicsDevice.SetRenderTarget(nameRenderTarget);
            // Clearing to transparent leaves only the glyph pixels opaque around each name.
            g.GraphicsDevice.Clear(Color.Transparent);

            g.spriteBatch.Begin();

            for (int i = 0; i < g.multiplayer.playerList.Count; i++)
            {
                MPPlayer pl = g.multiplayer.playerList[i];
                // Each name is centered at x 128 of the 256-wide target, 4 pixels below the top of
                // its row at i*32.
                g.ingameFont.print(g.spriteBatch, 128, i * 32 + 4, pl.name, Snippets.PrintFlags.Centered);
            }

            g.spriteBatch.End();
            // Restores the back buffer before any further drawing.
            g.GraphicsDevice.SetRenderTarget(null);


            
            // The quad batch and its effect are created once and reused; later calls only rebind
            // the texture to the new name target.
            if(textQuadBatch==null)
            {
                textQuadBatch = new Snippets.QuadBatch(new BasicEffect(g.GraphicsDevice) { TextureEnabled=true,VertexColorEnabled=true}, 64, null);
            }
            textQuadBatch.setTexture(nameRenderTarget);
        }

        /// <summary>
        /// Returns the smallest power of two that is at least val, checking 1 through 2^29. For
        /// example, 3 players * 32 = 96 gives 128. Zero or negative input returns 1, and anything
        /// above 2^29 falls through to 2^30.
        /// </summary>
        static int getNearestPowerOf2(int val)
        {
            for(int i=0;i<30;i++)
            {
                int po2 = 1 << i;
                if(val<=po2)
                {
                    return po2;
                }
            }

            return 1024 * 1024 * 1024;
        }

        public static void render(Sector currentSector)
        {
            tqbInited = false;

            for (int i = 0; i < g.multiplayer.playerList.Count; i++)
            {
                MPPlayer pl = g.multiplayer.playerList[i];
                // Matching onlineID skips the local player, so only remote players are drawn.
                if(pl.id!=g.cfg.onlineID)
                {
                    renderPlayer(pl, currentSector);
                }
            }

            // The batch is ended only if at least one player passed the visibility checks and
            // began it.
            if (tqbInited)
            {
                textQuadBatch.end(g.GraphicsDevice);
            }
        }

        static void initTexQuadBatch()
        {
            textQuadBatch.begin(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix);
            tqbInited = true;
        }
        
        static void shaderSetup_dontCallDirectly(Effect effect, Snippets.DorrarenModel model, string meshName, ref Matrix world)
        {
            // Non-skinned effects are left unchanged.
            SkinnedEffect se = effect as SkinnedEffect;
            if(se==null)
            {
                return;
            }

            se.Alpha = 1;

            // Players not heard from for more than 1.5 seconds are drawn at half opacity.
            if(currentRenderedPlayer.getTimeSinceLastComms()>1.5f)
            {
                se.Alpha = 0.5f;
            }

            Vector3 targetEnvColor = GameClass.getEnvironmentColorAt(currentRenderedPlayer.position.X, currentRenderedPlayer.position.Y, false).ToVector3();
            // Each call moves the stored light 10% of the way toward the environment color at the
            // player's position, smoothing sudden lighting changes.
            currentRenderedPlayer.currentLight = (currentRenderedPlayer.currentLight) * 0.9f + targetEnvColor * 0.1f;
            se.DiffuseColor = currentRenderedPlayer.currentLight;
        }

        static void renderPlayer(MPPlayer pl, Sector currentSector)
        {
            // Sector, fog, frustum and raycast checks come in turn; any failure skips both the
            // model and its name label.
            if (!g.level.isPointInsideVisibleSector(currentSector, pl.position.X, pl.position.Y))
            {
                return;
            }

            if (GameClass.isBeyondFog(pl.position))
            {
                return;
            }

            if (!EnemyRender.checkEnemyFrustumVisibility(pl.position))
            {
                return;
            }

            if(!EnemyRender.checkEnemyRaycastVisibility(pl.position))
            {
                return;
            }

            Snippets.Profiler.startStopwatch(8);

            currentRenderedPlayer = pl;

            float adjust = MathHelper.PiOver2;
            // The Y component is negated before Atan2 and a quarter turn is added; e.g. direction
            // (1,0) gives an angle of pi/2 about Y.
            float angle = (float)Math.Atan2(-pl.direction.Y, pl.direction.X) + adjust;
            Vector3 worldPos = pl.position.asVector3();
            // Scale, then rotation, then translation, so the model turns about its own origin
            // before it is placed.
            Matrix world = Matrix.CreateScale(pl.modelScale) * Matrix.CreateRotationY(angle) * Matrix.CreateTranslation(worldPos);

            pl.anim.update(g.tordeNoTime.secondsThisFrame);
            Snippets.Profiler.stopStopwatch(8);

            pl.anim.render(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, world, shaderCallback);

            if(pl.isFiring)
            {
                // The muzzle flash spawns 0.25 ahead and 0.1 to the side along the perpendicular,
                // and clearing isFiring turns each set flag into a single flash.
                Vector2 perpe = new Vector2(pl.direction.Y, -pl.direction.X);
                Vector2 particleInitPos = pl.position;
                particleInitPos += pl.direction * 0.25f;
                particleInitPos -= perpe * 0.1f;
                ParticleManager.emitParticle(ParticleType.FireFlash, particleInitPos, 0.59f).particleDirection = pl.direction;
                pl.isFiring = false;
            }

            if(!tqbInited)
            {
                initTexQuadBatch();
            }

            Vector3 cameraDir = g.invertedCameraMatrix.Forward;
            // The label is anchored 0.74 above the player and moved 0.1 toward the camera.
            renderPlayerName(pl, worldPos + new Vector3(0, 0.74f, 0)-cameraDir*0.1f);
        }

        static void renderPlayerName(MPPlayer pl, Vector3 pos)
        {
            // Projecting to screen space and unprojecting it, and a point 20 pixels higher,
            // measures how much world height 20 screen pixels cover at the label's depth, so the
            // label keeps roughly the same on-screen size.
            Vector3 projected = g.GraphicsDevice.Viewport.Project(pos, g.cameraProjectionMatrix, g.cameraViewMatrix, Matrix.Identity);
            Vector3 projUnprojected = g.GraphicsDevice.Viewport.Unproject(projected, g.cameraProjectionMatrix, g.cameraViewMatrix, Matrix.Identity);

            Vector3 offsetByYProj = g.GraphicsDevice.Viewport.Unproject(projected - new Vector3(0,20, 0), g.cameraProjectionMatrix, g.cameraViewMatrix, Matrix.Identity);
            Vector3 camRight = g.invertedCameraMatrix.Right * 0.5f;
            Vector3 camUp = g.invertedCameraMatrix.Up * 0.5f;
            // The one-argument Vector2 constructor puts the same value in X and Y, here 16 times
            // that world height.
            Vector2 camRightUpDiffComp = new Vector2(offsetByYProj.Y - projUnprojected.Y) * 16;

            // The 2.3 cap limits label growth for distant players.
            if (camRightUpDiffComp.Y > 2.3f)
            {
                camRightUpDiffComp = new Vector2(2.3f);
            }
            // Width becomes 7 times height. With the 0.5 camera-axis factor and 1/512 * 128, each
            // dimension ends up as comp / 8. For example, if 20 pixels cover 0.1 world units, comp
            // = 1.6 and X = 11.2, giving a label 1.4 wide and 0.2 tall.
            camRightUpDiffComp.X = camRightUpDiffComp.X * 7.0f;
            Vector3 camRightModified = camRight * camRightUpDiffComp.X * (1f / 128f / 4f) * 128f;
            Vector3 camUpModified = camUp * camRightUpDiffComp.Y * (1f / 128f / 4f) * 128f;

            // The four corners run bottom-left, top-left, top-right, bottom-right around pos,
            // matching the texture coordinates each receives in addVertex below.
            Vector3 ul = pos - camRightModified / 2;
            Vector3 ur = pos + camUpModified - camRightModified / 2;
            Vector3 dl = pos + camUpModified + camRightModified / 2;
            Vector3 dr = pos + camRightModified / 2;


            // Looking up the row by id follows the order used when the names were drawn; if the id
            // is not found, row 0 is used.
            int playerIndex = 0;
            for(int i=0;i<g.multiplayer.playerList.Count;i++)
            {
                if(g.multiplayer.playerList[i].id==pl.id)
                {
                    playerIndex = i;
                    break;
                }
            }

            // The UVs cover that player's 32-pixel row; e.g. index 2 on a 256-tall target gives v
            // from 0.25 to 0.375.
            float y = (float)(32 * playerIndex) / (float)nameRenderTarget.Height;
            float y2 = (float)(32 * (playerIndex + 1)) / (float)nameRenderTarget.Height;
            Vector2 d2l = new Vector2(0f, y2);
            Vector2 u2l = new Vector2(0, y);
            Vector2 u2r = new Vector2(1f, y);
            Vector2 d2r = new Vector2(1f, y2);
            // The label is tinted with the same smoothed light as the model.
            Color vertexColor = new Color(currentRenderedPlayer.currentLight.X, currentRenderedPlayer.currentLight.Y, currentRenderedPlayer.currentLight.Z);

            textQuadBatch.addVertex(ul, d2l, vertexColor);
            textQuadBatch.addVertex(ur, u2l, vertexColor);
            textQuadBatch.addVertex(dl, u2r, vertexColor);
            textQuadBatch.addVertex(dr, d2r, vertexColor);
        } 
    }
}
