/*
 * Draws a wood-table background, then a 3D book and two page-turn models over it, and moves them
 * in response to open, close and turn requests. OpenBook and CloseBook flip isOpen and run the
 * book's "book close" clip backwards or forwards. Update then slides the book along X toward +0.7
 * when open or -0.7 when closed. Callers poll BookIsOpen and Turned to learn when these animations
 * end. Page models are drawn only while their turn animation has not finished.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// This class represents the main menu scene with the book on the table.
    /// </summary>
    public class MainMenuScene : Scene3D
    {
        // The levels effect
        private Effect bookEffect;

        /// <summary>
        /// CloseBook pans back to this same eye position, so closing the book returns the camera to
        /// where the scene started.
        /// </summary>
        private Camera3D cam = new Camera3D(GameManager.graphics.GraphicsDevice.Viewport,
            new Vector3(-2.8f, 7f, .11f), new Vector3(-2.8f, 0f, .1f));

        private XNAModel bookModel = new XNAModel();

        private XNAModel pageModelLeft = new XNAModel();

        private XNAModel pageModelRight = new XNAModel();

        private Sprite background = new Sprite("wood table background");

        private bool isOpen;

        /// <summary>
        /// This is contstructor for the MainMenuScene class.
        /// </summary>
        public MainMenuScene()
        {
            // The book starts at time 0 of its clip and at X = -0.7, which matches isOpen being
            // false and the lower clamp bound in Update.
            bookModel.AddModel("book close", GameManager.content);

            bookModel.AddModelAnimation("book close", GameManager.content);

            bookModel.CurrentAnimation.SetTimePosition(0);

            bookModel.Position = new Vector3(-.7f, 0, 0);

            pageModelLeft.AddModel("book turn", "Page Turn Left", GameManager.content);

            pageModelLeft.AddModelAnimation("book turn", "Page Turn Left", GameManager.content, 1);

            pageModelLeft.CurrentAnimation.SetTimePosition(1);

            // Both page models share one position and scale so the left and right halves line up
            // over the book.
            pageModelLeft.Position = new Vector3(.5f, 1.2f, 0);

            pageModelLeft.Scale = new Vector3(.98f, 1, .99f);

            pageModelRight.AddModel("book turn", "Page Turn Right", GameManager.content);

            pageModelRight.AddModelAnimation("book turn", "Page Turn Right", GameManager.content, 1);

            pageModelRight.CurrentAnimation.SetTimePosition(1);

            pageModelRight.Position = new Vector3(.5f, 1.2f, 0);

            pageModelRight.Scale = new Vector3(.98f, 1, .99f);
        }

        public override void Initialize()
        {
            cam.InitializeCamera();

            base.Initialize();
        }

        public override void LoadContent()
        {
            background.LoadContent(GameManager.content);

            bookEffect = GameManager.content.Load<Effect>("AllPurposeEffect");

            base.LoadContent();
        }

        /// <summary>
        /// Both conditions are needed: a finished close animation also reports Finished, but isOpen
        /// is false then, so this returns false.
        /// </summary>
        public bool BookIsOpen()
        {
            if(bookModel.CurrentAnimation != null)
                if(bookModel.CurrentAnimation.CurrentState == ModelAnimation.AnimationState.Finished && isOpen)
                    return true;

            return false;
        }

        /// <summary>
        /// The isOpen guard keeps repeated calls from restarting the rewind on every frame.
        /// </summary>
        public void OpenBook()
        {
            if (!isOpen)
            {
                bookModel.Rewind("book close", 1, false);

                isOpen = true;
            }
        }

        /// <summary>
        /// Besides playing the clip forward, this eases the camera back to its starting eye
        /// position over one second.
        /// </summary>
        public void CloseBook()
        {
            if (isOpen)
            {
                bookModel.Play("book close", 1, false);

                isOpen = false;

                cam.PanTo(new Vector3(-2.8f, 7f, .11f), TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// Both pages are reset to the same time and started together, so they stay in step during
        /// the turn.
        /// </summary>
        public void Turn()
        {
            pageModelLeft.CurrentAnimation.SetTimePosition(1);

            pageModelLeft.Play("book turn", 1, false);

            pageModelRight.CurrentAnimation.SetTimePosition(1);

            pageModelRight.Play("book turn", 1, false);

            GameManager.audio.PlaySound("Page Turn");
        }

        /// <summary>
        /// Only the left page is checked because Turn always starts both pages at once. If it has
        /// no animation, the turn counts as done.
        /// </summary>
        public bool Turned()
        {
            if (pageModelLeft.CurrentAnimation != null)
                if (pageModelLeft.CurrentAnimation.LoopNumber > 0)
                    return false;

            return true;
        }

        public override void Update(GameTime gameTime)
        {
            // The book moves 0.02 per Update, so crossing from -0.7 to 0.7 (a distance of 1.4)
            // takes 70 updates. The clamp then holds it at the end.
            if(isOpen)
                bookModel.Position += new Vector3(.02f, 0, 0);
            else
                bookModel.Position -= new Vector3(.02f, 0, 0);

            bookModel.Position = Vector3.Clamp(bookModel.Position, new Vector3(-.7f, 0, 0), new Vector3(.7f, 0, 0));

            cam.Update(gameTime);

            bookModel.Update(gameTime);

            pageModelLeft.Update(gameTime);

            pageModelRight.Update(gameTime);

            base.Update(gameTime);
        }
        
        public override void Draw(SpriteBatch spriteBatch)
        {
            RasterizerState rasterizerState = new RasterizerState();

            spriteBatch.Begin();

            background.Draw(spriteBatch, new Vector2(640, 360), Color.White);

            spriteBatch.End();

			// SpriteBatch leaves alpha blending on and depth testing off, so opaque blending and
			// default depth are restored here before the models are drawn.
			GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;

			GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

			// Culling is off for the book so faces of either winding are drawn.
			rasterizerState.CullMode = CullMode.None;

			GameManager.graphics.GraphicsDevice.RasterizerState = rasterizerState;

            bookModel.Draw(cam.Projection, cam.View);

            rasterizerState = new RasterizerState();

			// The pages are drawn with counter-clockwise faces culled instead.
			rasterizerState.CullMode = CullMode.CullCounterClockwiseFace;

			GameManager.graphics.GraphicsDevice.RasterizerState = rasterizerState;

            // A page is skipped once its animation has finished, so pages at rest are not drawn
            // over the book.
            if (pageModelRight.CurrentAnimation.CurrentState != ModelAnimation.AnimationState.Finished)
                pageModelRight.Draw(cam);

            if (pageModelLeft.CurrentAnimation.CurrentState != ModelAnimation.AnimationState.Finished)
                pageModelLeft.Draw(cam);

            base.Draw(spriteBatch);
        }
    }
}
