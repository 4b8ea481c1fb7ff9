/*
 * Plays a full-screen intro video once, then hands over to the main menu. LoadContent must run
 * first, since it creates the player that Update and Draw query every frame. Update starts
 * playback only after the fade-in has made the screen Active. When the player is stopped on an
 * active frame, it swaps to "MainMenu" and starts the "Theme" song. Draw fades each frame by the
 * transition position and, once playback ends, keeps showing the last frame it fetched.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace Book_of_Biblets
{
    public class CompanyIntroScreen : Screen
    {
        public VideoPlayer player;
        public Video companyVideo;
        public Texture2D companyVideoTexture;
        public Rectangle videoRect;
        private Boolean hasPlayed = false;

        public CompanyIntroScreen()
        {
        }

        public override void Initialize()
        {
            // Starting in TransitionOn lets the fade-in run first; playback waits for Active.
            base.CurrentScreenState = ScreenState.TransitionOn;
            // A three-second fade-out, during which Draw keeps showing the frozen final frame.
            transitionOffTime = TimeSpan.FromSeconds(3);

            base.Initialize();
        }

        public override void LoadContent()
        {
            companyVideo = GameManager.content.Load<Video>("CompanyIntro");
            player = new VideoPlayer();
            videoRect = new Rectangle(0, 0, 1280, 720);

            base.LoadContent();
        }

        public override void HandleInput()
        {
            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            // hasPlayed stops the video from restarting once it has played and stopped.
            if (currentScreenState == ScreenState.Active && player.State == MediaState.Stopped && !hasPlayed)
            {
                player.Play(companyVideo);
            }
            // hasPlayed also lets Draw keep the last frame on screen after the video stops.
            if (player.State == MediaState.Playing)
            {
                hasPlayed = true;
            }
            if (currentScreenState == ScreenState.Active && player.State == MediaState.Stopped)
            {
                GameManager.screens.SwapScreen("CompanyIntro", "MainMenu", "CompanyIntro");
                GameManager.audio.PlaySong("Theme");
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch, GameTime gameTime)
        {
            spriteBatch.Begin();

            if (player.State != MediaState.Stopped)
            {
                companyVideoTexture = player.GetTexture();
                // Multiplying white by TransitionPosition scales every channel, so the frame fades
                // with the screen transition.
                spriteBatch.Draw(companyVideoTexture, videoRect, Color.White * TransitionPosition);
            }
            else if (player.State == MediaState.Stopped && hasPlayed == true)
            {
                spriteBatch.Draw(companyVideoTexture, videoRect, Color.White * TransitionPosition);
            }

            spriteBatch.End();
            base.Draw(spriteBatch, primBatch, gameTime);
        }
    }
}
