/*
 * Runs the extras menu, which lists three entries over a page-turning book scene and shows a
 * picture for the selected entry. Each active frame, Update runs a fixed chain: fade the text in
 * or out, start a page turn once the text has faded to zero, then swap screens when the scene
 * reports the turn is done. Pressing B starts the chain by setting swappingBack and the target
 * "MainMenu". The flags swapping, swappingBack, pageTurning and turningBack are shared by these
 * steps and are all cleared together in SwapToScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace Book_of_Biblets
{
    public class ExtrasScreen : MenuScreen
    {
        /// <summary>
        /// Opacity of the menu text and pictures, moved 0.05 per active frame by FadeIn and
        /// FadeOut, so a full fade takes about 20 frames.
        /// </summary>
        public float textAlpha;
        public PlayGameScene scene = new PlayGameScene();
        /// <summary>
        /// Name of the screen to open when the page turn finishes; emptied after each swap.
        /// </summary>
        public string swapTo = "";
        public bool swapping = false;
        public bool swappingBack = false;
        public bool pageTurning = false;
        public bool turningBack = false;
        /// <summary>
        /// Camera whose view matrix transforms both the book scene and the sprite batch in Draw.
        /// </summary>
        public Camera2D picZoom = new Camera2D(new Vector2(640, 360), 1, 0);
        /// <summary>
        /// One picture per menu entry, in the same order, because Draw indexes this list with
        /// selectedEntry.
        /// </summary>
        public List<Sprite> pics = new List<Sprite>();
        public bool zooming = false;
        public Sprite others = new Sprite("Other Games//check out these games");
        public ExtrasScreen()
        {
            currentScreenState = ScreenState.TransitionOn;
            transitionOnTime = TimeSpan.FromSeconds(0.333);
            transitionOffTime = TimeSpan.FromSeconds(0.333);
            selectedEntry = 0;
            menuEntries = new List<MenuEntry>();
            menuEntries.Add(new MenuEntry(0, "Bible Trivia"));
            menuEntries.Add(new MenuEntry(1, "Icebreaker"));
            menuEntries.Add(new MenuEntry(2, "Grandma's House"));
            pics.Add(new Sprite("Other Games//bible"));
            pics.Add(new Sprite("Other Games//ice"));
            pics.Add(new Sprite("Other Games//gma"));
            // Both handlers can also swap screens, on the camera's zoom end and on the scene's
            // page turn.
            picZoom.zoomCompleted += new cam2DZoomCompleted(picZoom_zoomCompleted);
            scene.pageTurned += new PageTurnedHandler(scene_pageTurned);
            others.Scale = new Vector2(0.75f);
        }

        void scene_pageTurned(object sender, bool goBack)
        {
            // A backward turn always leads to "MainMenu"; a forward turn goes to whatever swapTo
            // holds.
            if (goBack)
                GameManager.screens.SwapScreen(myName, "MainMenu");
            else
                GameManager.screens.SwapScreen(myName, swapTo);
        }

        void picZoom_zoomCompleted(object sender, float zoomLevel)
        {
            // Only replaces the screen when a forward swap is in progress.
            if(swapping)
                GameManager.screens.SwapReplace(myName, swapTo);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            for (int i = 0; i < pics.Count; i++)
                pics[i].LoadContent(GameManager.content);
            scene.LoadContent();
            others.LoadContent(GameManager.content);
            base.LoadContent();
        }

        public override void HandleInput()
        {
            // Update calls this every frame, so input is ignored during transitions.
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.B)
                || GameManager.input.KeyPressed(Keys.B))
            {
                // Starts the fade-out; TurnBack then turns the page once textAlpha reaches zero.
                swappingBack = true;
                swapTo = "MainMenu";
            }
            base.HandleInput();
        }

        public override void SwappedHandler()
        {
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.b, "Back", new Vector2(0, 630), new Vector2(160, 630)));
            base.SwappedHandler();
        }

        public override void Update(GameTime gameTime)
        {
            if (currentScreenState == ScreenState.Active)
            {
                FadeIn();
                FadeOut();
                TurnPage();
                TurnBack();
                // Order matters: the fade runs before the turn checks, and the swap check runs
                // last, within the same frame.
                SwapToScreen();
            }
            picZoom.UpdateCamera(gameTime);
            scene.Update(gameTime);
            HandleMenuInput(GameManager.player.Index);
            HandleInput();
            base.Update(gameTime);
        }

        public void TurnBack()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);
            if (swappingBack && textAlpha <= 0)
            {
                // Guard so scene.TurnBack runs once per exit, not on every frame while alpha stays
                // at zero.
                if (!turningBack)
                {
                    scene.TurnBack();
                    turningBack = true;
                }
            }
        }

        public void TurnPage()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);
            if (swapping && textAlpha <= 0)
            {
                if (!pageTurning)
                {
                    scene.Turn();
                    pageTurning = true;
                }
            }
        }

        public void FadeIn()
        {
            if (!swapping && !swappingBack)
            {
                // Adding 0.05 can overshoot 1 slightly; the else branch clamps it to 1 on the next
                // frame.
                if (textAlpha < 1)
                    textAlpha += 0.05f;
                else
                    textAlpha = 1;
            }
        }

        public void FadeOut()
        {
            if (swapping)
            {
                // Subtracting can leave a small negative value, which the later checks accept
                // because they test <= 0.
                if (textAlpha > 0)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0;
                }
            }
            if (swappingBack)
            {
                if (textAlpha > 0)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0;
                }
            }
        }

        public void SwapToScreen()
        {
            if (scene.Turned())
            {
                if (pageTurning || turningBack)
                {
                    // "BookClose" gets no swap here, but the flags below are still reset.
                    if (swapTo != "BookClose")
                        GameManager.screens.SwapScreen(myName, swapTo);

                    swapTo = "";
                    swapping = false;
                    swappingBack = false;

                    pageTurning = false;
                    turningBack = false;
                    // Keeps the text hidden after the swap, so a return to this screen fades in
                    // from zero.
                    textAlpha = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // Restores opaque blending and default depth before the scene draws, since the sprite
            // batch leaves its own states on the device.
            GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            scene.Draw(spriteBatch, picZoom.view);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, picZoom.view);

            float prevHalfHeight = 0;
            float halfHeight = 0;
            // The first entry starts 10 up; later gaps are 15. With each entry 40 high,
            // totalHeight is 10, 65, 120, so the entries sit at y 380, 435, 490, each 55 apart.
            float space = -10;
            float totalHeight = 0;
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (i > 0)
                {
                    // The gap from the previous entry's centre is half its height plus half of
                    // this one's.
                    prevHalfHeight = GameManager.gameText["Chapters"].Measure(menuEntries[i - 1].EntryText).Y / 2;
                    space = 15;
                }

                halfHeight = GameManager.gameText["Chapters"].Measure(menuEntries[i].EntryText).Y / 2;
                totalHeight += prevHalfHeight + halfHeight + space;

                if (i == selectedEntry)
                    GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText, new Vector2(670, 370 + totalHeight), Color.Brown * textAlpha);
                else
                    GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText, new Vector2(670, 370 + totalHeight), Color.Black * textAlpha);
            }

            // The scale is set on every draw, so the shared sprite always draws at 0.35.
            pics[selectedEntry].Scale = new Vector2(0.35f);
            // The picture fades with the text but never goes past 0.777 opacity.
            pics[selectedEntry].Draw(spriteBatch, new Vector2(462, 346), Color.White * textAlpha * 0.777f);

            others.Draw(spriteBatch, new Vector2(777, 250), Color.White * textAlpha);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        public override void Reset()
        {
            // Returns the highlight to the first entry so the next visit starts at the top.
            selectedEntry = 0;
            base.Reset();
        }
    }
}
