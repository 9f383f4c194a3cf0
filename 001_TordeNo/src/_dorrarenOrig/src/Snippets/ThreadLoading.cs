/*
 * Loads one-time assets in two phases through a single static instance: firstLoadObject builds
 * fonts and the rectangle-drawing texture in one call, while secondLoadObject returns a lazy
 * iterator that loads the rest only as the caller enumerates it. Each yield return true is a pause
 * point, spreading textures, sounds, atlases and models over many steps. Textures are stored in g
 * before the atlas helpers that read them, model loading relays its own steps through a nested
 * coroutine, and the sequence ends with a bounded wait for an interstitial ad fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Snippets;
using TordeNo;
using TordeNo.Networking;

namespace TordeNo
{
    class ThreadLoading
    {
        /// <summary>
        /// Sole instance that the static wrappers forward to.
        /// </summary>
        private static ThreadLoading thisObj = new ThreadLoading();

        public static void firstLoadObject()
        {
            thisObj.firstLoadObj();
        }
        /// <summary>
        /// Nothing inside runs until the returned sequence is enumerated, because
        /// loadOneTimeGameData is an iterator.
        /// </summary>
        public static IEnumerable<bool> secondLoadObject()
        {
            return thisObj.secondLoadObj();
        }

        public void firstLoadObj()
        {
            // Reads g.guiWidth, g.t and g.GraphicsDevice, so these must be set before
            // firstLoadObject is called.
            g.ingameFont = new KFont4(0, g.guiWidth);
            g.ingameFont.loadDorrarenFont("fonts/pressStartFont");
            g.ingameFont.interletterSpace = 1f;
            g.ingameFont.setScale(2f, 2f);
            g.ingameFont.setTextTranslator(g.t);

            g.ingameBigFont = new KFont4(4,g.guiWidth);
            g.ingameBigFont.loadDorrarenFont("fonts/ingameBig");
            g.ingameBigFont.interletterSpace = 16f;
            g.ingameBigFont.fixedFontSize = 28f;
            g.ingameBigFont.getCharacterInfo('1').rightDelta += 5;

            g.menuFont = new KFont4(4,g.guiWidth);
            g.menuFont.loadDorrarenFont("fonts/moire");
            g.menuFont.setTextTranslator(g.t);
            g.menuFont.CRsize = 28;
            g.defaultFont = g.menuFont;

            RectangleDrawer.createTexture(g.GraphicsDevice);
        }

        IEnumerable<bool> secondLoadObj()
        {
            return loadOneTimeGameData();
        }

        /// <summary>
        /// Must be stepped to the end for every asset to exist; each step does a chunk of loading
        /// and yields true, and the sequence ends once all is loaded.
        /// </summary>
        IEnumerable<bool> loadOneTimeGameData()
        {
            TrophyManager.initialize();

            g.img.menuTexture = Tools.safeLoadTexture2D("img/texPacker/menus");
            g.menuButton = Tools.safeLoadTexture2D("img/menuButton");
            g.menuMiniButtonOn = Tools.safeLoadTexture2D("img/menuMiniButtonOn");
            MenuGfx.initialize("Content/img/texPacker/menus.xml");

            yield return true;

            Music.loadSong(-1);
            yield return true;

            loadOneTimeMenuData();
            Sound.loadSounds();

            yield return true;

            yield return true;

            g.tex.itemTex = Tools.safeLoadTexture2D("tex/items/items");
            ItemGfx.initialize("Content/tex/items/items.xml");

            g.tex.weaponsTex = Tools.safeLoadTexture2D("tex/weapons/weapons");
            WeaponRect.initialize("Content/tex/weapons/weapons.xml");

            yield return true;

            g.tex.particlesTex = Tools.safeLoadTexture2D("tex/particles/particles");
            ParticleRect.initialize("Content/tex/particles/particles.xml");

            g.tex.explosion1Tex = Tools.safeLoadTexture2D("tex/particles/expl1");
            g.tex.explosion1TexPack = new TexturePack("Content/tex/particles/expl1.xml");

            yield return true;

            // Relays the nested loader: each step Coroutine reports as still running becomes one
            // step of this sequence.
            Coroutine<bool> subCoroutine = new Coroutine<bool>(loadCustomModels());
            while (subCoroutine.executeStep())
                yield return true;

            DorrarenModel.load(ref g.model.zombieGeneratorModel, g.GraphicsDevice, "models/ingame/generator");
            DorrarenModel.load(ref g.model.mummyGeneratorModel, g.GraphicsDevice, "models/ingame/generator2");

            yield return true;

            DorrarenModel.load(ref g.model.ceilingLight, g.GraphicsDevice, "models/ingame/ceilingLight");
            DorrarenModel.load(ref g.model.stairs, g.GraphicsDevice, "models/ingame/stairs");
            DorrarenModel.load(ref g.model.estanteria, g.GraphicsDevice, "models/ingame/estanteria");

            yield return true;

            // The texture goes into g.tex first because StickerManager reads g.tex.stickersTex
            // while building its rectangles.
            g.tex.stickersTex = Tools.safeLoadTexture2D("tex/stickers/stickers");
            StickerManager.initialize(g.GraphicsDevice, g.tex.stickersTex, "Content/tex/stickers/stickers.xml");

            g.tex.shadowTex = Tools.safeLoadTexture2D("tex/shadow");

            yield return true;

            loadFloorCeilTextures();

            yield return true;

            loadWallTextures();

            // intentamos cargar el primer interstitial
            int maxSegons = 5;
            // Waits up to maxSegons wall-clock seconds from here for the manager registered as "g"
            // to finish fetching, yielding a step per check; it stops at once if ad removal was
            // purchased, the manager is absent or not an AdmobIntManager, or the status is Fetched
            // or NoAd.
            DateTime waitStart = DateTime.Now;
            while (true)
            {
                if (!g.cfg.noAdvertsPurchased)
                {
                    AdmobIntManager intMan = g.intAdManager.getManagerByShortName("g") as AdmobIntManager;
                    if (intMan != null)
                    {
                        FetchStatus st = intMan.getFetchStatus();
                        if (st != FetchStatus.Fetched && st != FetchStatus.NoAd)
                        {
                            if (DateTime.Now.Subtract(waitStart).TotalSeconds <= maxSegons)
                            {
                                yield return true;
                                continue;
                            }
                        }
                    }
                }
                break;
            }
        }
        /// <summary>
        /// Runs at the start of loadCustomModels, ahead of every getAnimationByMappingIndex lookup
        /// by Anim value.
        /// </summary>
        static void initializeAnimations()
        {
            DorrarenAnimationNameMapping.initialize();

            DorrarenAnimationNameMapping.insertMapping("Idle", Anim.Idle, true);
            DorrarenAnimationNameMapping.insertMapping("Walk", Anim.Walk, true);
            DorrarenAnimationNameMapping.insertMapping("Die", Anim.Die, false);
            DorrarenAnimationNameMapping.insertMapping("Hit", Anim.BeHit, false);
            DorrarenAnimationNameMapping.insertMapping("Attack", Anim.Attack, false);
            DorrarenAnimationNameMapping.insertMapping("Fire", Anim.Fire, false);
            DorrarenAnimationNameMapping.insertMapping("WalkIdle", Anim.WalkIdle, true);
        }
        static Dictionary<string, Texture2D> etc1TextureMap;
        /// <summary>
        /// Loads each enemy and hostage model in its own step and sets the default playback speed
        /// of some of their animations.
        /// </summary>
        public static IEnumerable<bool> loadCustomModels()
        {
            initializeAnimations();
            etc1TextureMap = new Dictionary<string,Texture2D>();

            DorrarenModel.load(ref g.model.zombie1, g.GraphicsDevice, "models/ingame/zombie1_fbx/zombie1.k3d");
            g.model.zombie1.getAnimationByMappingIndex(Anim.Die).defaultSpeed = 1.7f;
            g.model.zombie1.getAnimationByMappingIndex(Anim.BeHit).defaultSpeed = 2.5f;
            // Slot 0 takes the model's first texture and stays null if it has none; slots 1 and 2
            // are loaded from files.
            g.tex.zombieTextures = new Texture2D[3];
            List<Texture2D> lt = g.model.zombie1.getTextureList();
            if(lt.Count()>0)
                g.tex.zombieTextures[0] = lt[0];
            g.tex.zombieTextures[1] = Tools.safeLoadTexture2D("models/ingame/zombie1_fbx/cz_b01");
            g.tex.zombieTextures[2] = Tools.safeLoadTexture2D("models/ingame/zombie1_fbx/cz_b02");

            yield return true;

            DorrarenModel.load(ref g.model.trooper1, g.GraphicsDevice, "models/ingame/trooper1_fbx/trooper1.k3d");
            DorrarenModel.load(ref g.model.trooper1weapon, g.GraphicsDevice, "models/ingame/trooper1_fbx/trooper1_1.k3d");
            g.model.trooper1.getAnimationByMappingIndex(Anim.Die).defaultSpeed = 1.7f;

            yield return true;

            DorrarenModel.load(ref g.model.trooper2, g.GraphicsDevice, "models/ingame/trooper2_fbx/trooper2.k3d");
            DorrarenModel.load(ref g.model.trooper2weapon, g.GraphicsDevice, "models/ingame/trooper2_fbx/trooper2_1.k3d");
            g.model.trooper2.getAnimationByMappingIndex(Anim.Die).defaultSpeed = 1.7f;

            yield return true;

            DorrarenModel.load(ref g.model.mummy1, g.GraphicsDevice, "models/ingame/mummy1_fbx/mummy1.k3d");
            g.model.mummy1.getAnimationByMappingIndex(Anim.Die).defaultSpeed = 1.7f;
            g.model.mummy1.getAnimationByMappingIndex(Anim.Fire).defaultSpeed = 2.5f;
            g.model.mummy1.getAnimationByMappingIndex(Anim.Attack).defaultSpeed = 1.7f;
            // Same scheme for the mummy, with two slots.
            g.tex.mummyTextures = new Texture2D[2];
            lt = g.model.mummy1.getTextureList();
            if (lt.Count() > 0)
                g.tex.mummyTextures[0] = lt[0];
            g.tex.mummyTextures[1] = Tools.safeLoadTexture2D("models/ingame/mummy1_fbx/mummy07");
            yield return true;

            DorrarenModel.load(ref g.model.hostage1, g.GraphicsDevice, "models/ingame/hostage1_fbx/hostage1.k3d");
            g.model.hostage1.getAnimationByMappingIndex(Anim.Walk).defaultSpeed = 1.5f;
            g.model.hostage1.getAnimationByMappingIndex(Anim.Die).defaultSpeed = 2.0f;
            yield return true;
        }
        /// <summary>
        /// Fills 14 slots from tex/floorceil/000 to tex/floorceil/013; a slot whose texture fails
        /// to initialize is left null, so the array can contain gaps.
        /// </summary>
        private void loadFloorCeilTextures()
        {
            int i, iMax = 14;
            string fn;

            g.tex.floorCeilTexture = new GenericBatchedGameTexture[iMax];
            for (i = 0; i < iMax; i++)
            {
                GenericBatchedGameTexture gt = new GenericBatchedGameTexture();

                fn = string.Format("tex/floorceil/{0:000}", i);

                if (gt.initialize(g.GraphicsDevice, fn))
                    g.tex.floorCeilTexture[i] = gt;
            }
        }
        /// <summary>
        /// Same scheme as the floor and ceiling loader, with 12 slots named tex/walls/00 to
        /// tex/walls/11.
        /// </summary>
        private void loadWallTextures()
        {
            int i, iMax = 12;
            string fn;

            g.tex.wallTexture = new GenericBatchedGameTexture[iMax];
            for (i = 0; i < iMax; i++)
            {
                GenericBatchedGameTexture gt = new GenericBatchedGameTexture();

                fn = string.Format("tex/walls/{0:00}", i);

                if (gt.initialize(g.GraphicsDevice, fn))
                    g.tex.wallTexture[i] = gt;
            }
        }
        /// <summary>
        /// Sets each pixel's alpha to its largest color channel, so pure black becomes fully
        /// transparent and a pixel (200, 50, 10) gets alpha 200; the whole texture is read and
        /// written back.
        /// </summary>
        void blackTextureToTransparent(ref Texture2D tex)
        {
            int val;
            Color[] color = new Color[tex.Width * tex.Height];
            tex.GetData<Color>(color);
            for (int i = 0; i < color.Count(); i++)
            {
                val = Math.Max(color[i].R, color[i].G);
                val = Math.Max(color[i].B, val);
                color[i] = new Color(color[i].R, color[i].G, color[i].B, val);
            }
            tex.SetData<Color>(color);
        }

        void loadOneTimeMenuData()
        {
        }
    }
}
