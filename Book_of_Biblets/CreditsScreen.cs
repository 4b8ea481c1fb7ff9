/*
 * Shows scrolling credits on a book page and, when B is pressed, fades them out, turns the page
 * back and leaves for the main menu. The constructor hooks the page scene's pageTurned event and
 * the camera's zoomCompleted event, which both lead to screen swaps. Update advances a small state
 * machine while Active: B sets swappingBack and swapTo, FadeOut brings textAlpha to 0, TurnBack
 * then starts the page turn once, and SwapToScreen swaps and clears every flag when the scene
 * reports Turned(). Scrolling, camera and scene updates run in every state. Draw clips the two
 * credit sprites to a fixed rectangle over the page.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class CreditsScreen : Screen
    {
        /// <summary>
        /// Book page drawn behind the credits; its Turned() result and pageTurned event decide when
        /// this screen leaves.
        /// </summary>
        public PlayGameScene scene = new PlayGameScene();
        public float textAlpha;
        public bool swapping = false;
        public bool swappingBack = false;
        public bool pageTurning = false;
        public bool turningBack = false;
        public bool zooming = false;
        /// <summary>
        /// Its view matrix transforms both the page scene and the credits, so both move and zoom
        /// together.
        /// </summary>
        public Camera2D picZoom = new Camera2D(new Vector2(640, 360), 1f, 0f);
        public string swapTo = "";
        public RasterizerState scissorState;

        public Sprite credits = new Sprite("Credits//credits");
        public Sprite credits2 = new Sprite("Credits//credits 2");

        public CreditsScreen()
        {
            currentScreenState = ScreenState.TransitionOn;
            transitionOnTime = TimeSpan.FromSeconds(0.333);
            transitionOffTime = TimeSpan.FromSeconds(0.333);
            // Start point of the scroll; ScrollCredits returns the first sprite here after both
            // sprites pass the top.
            credits.Position = new Vector2(777, 650);
            credits.Scale = new Vector2(0.5f);
            credits2.Scale = new Vector2(0.5f);
            picZoom.zoomCompleted += new cam2DZoomCompleted(picZoom_zoomCompleted);
            scene.pageTurned += new PageTurnedHandler(scene_pageTurned);
        }

        /// <summary>
        /// goBack true means a backward turn, which always leads to "MainMenu"; a forward turn goes
        /// to swapTo.
        /// </summary>
        void scene_pageTurned(object sender, bool goBack)
        {
            if (goBack)
                GameManager.screens.SwapScreen(myName, "MainMenu");
            else
                GameManager.screens.SwapScreen(myName, swapTo);
        }

        void picZoom_zoomCompleted(object sender, float zoomLevel)
        {
            GameManager.screens.SwapReplace(myName, swapTo);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            credits.LoadContent(GameManager.content);
            // A Y origin of 0 makes Position the sprite's top edge, which the stacking and reset
            // in ScrollCredits depend on.
            credits.Origin = new Vector2(credits.Origin.X, 0);
            credits2.LoadContent(GameManager.content);
            credits2.Origin = new Vector2(credits2.Origin.X, 0);
            scene.LoadContent();
            base.LoadContent();
        }

        public override void HandleInput()
        {
            // Input is only read while this screen is in the Active state; other states
            // ignore B.
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.B) || GameManager.input.KeyPressed(Keys.B))
            {
                // Pressing B only sets flags; the fade, the page turn and the swap happen over
                // later updates.
                swappingBack = true;
                swapTo = "MainMenu";
            }

            base.HandleInput();
        }

        public override void SwappedHandler()
        {
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl[] { new SlideInControl(SlideInControl.ButtonType.b, "Back", new Vector2(0, 630) , new Vector2(160, 630))});
            base.SwappedHandler();
        }

        public override void Update(GameTime gameTime)
        {
            if (currentScreenState == ScreenState.Active)
            {
                // FadeOut runs before TurnPage and TurnBack, so the update in which textAlpha
                // reaches 0 can start the turn at once.
                FadeIn();
                FadeOut();
                TurnPage();
                TurnBack();
                SwapToScreen();
            }
            // Runs whatever the screen state is, so the credits keep scrolling during transitions.
            picZoom.UpdateCamera(gameTime);
            ScrollCredits(gameTime);
            scene.Update(gameTime);
            HandleInput();
            base.Update(gameTime);
        }

        private void ScrollCredits(GameTime gameTime)
        {
            // Moves a fixed 0.777 pixels per update, not per second, so the speed follows the
            // frame rate.
            credits.Position += new Vector2(0, -0.777f);
            credits2.Position = credits.Position + new Vector2(0, credits.Height) * credits.Scale;
            // For example, with heights of 1000 and 800 at scale 0.5, the reset happens once the
            // top edge is above -900, when both images have left the top.
            if (credits.Position.Y < -(credits.Height * credits.Scale.Y + credits2.Height * credits2.Scale.Y))
                credits.Position = new Vector2(777, 650);
        }

        public void TurnBack()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);
            // The turningBack guard makes scene.TurnBack run only once per exit, even though this
            // check repeats every update until the swap.
            if (swappingBack && textAlpha <= 0f)
            {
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
            if (swapping && textAlpha <= 0f)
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
                // Rising by 0.05 per update, the alpha goes from 0 to full in about 20 updates and
                // is then clamped to 1.
                if (textAlpha < 1f)
                    textAlpha += 0.05f;
                else
                    textAlpha = 1f;
            }
        }

        public void FadeOut()
        {
            if (swapping)
                if (textAlpha > 0f)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0f;
                }
            if (swappingBack)
                if (textAlpha > 0f)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0f;                    
                }
        }

        public void SwapToScreen()
        {
            if (scene.Turned() && (pageTurning || turningBack))
            {
                // For "BookClose" no swap is made here, but the flags are still cleared.
                if (swapTo != "BookClose")
                    GameManager.screens.SwapScreen(myName, swapTo);

                swapTo = "";
                swapping = false;
                swappingBack = false;
                pageTurning = false;
                turningBack = false;
                // Setting textAlpha back to 0 makes the credits fade in again if the screen is
                // shown once more.
                textAlpha = 0f;
            }
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // Sets opaque blending and default depth testing before the page scene draws.
            GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            scene.Draw(spriteBatch, picZoom.view);
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            // Limits the credits to the page area; this rectangle is in screen pixels and is not
            // moved by the camera transform.
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(640, 151, 278, 409);
            // Uses the same camera view as the scene, so the credits line up with the page, and
            // applies the scissor state so anything outside the rectangle is cut off.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, scissorState, null, picZoom.view);
            credits.Draw(spriteBatch, Color.White * textAlpha);
            credits2.Draw(spriteBatch, Color.White * textAlpha);
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
