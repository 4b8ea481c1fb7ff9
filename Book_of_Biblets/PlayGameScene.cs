/*
 * Draws the same table-and-book scene as the menu, but with the book already open and shifted
 * right. The 3D models are rendered into an off-screen target, which is then drawn over the table
 * background using a transform the caller supplies. Turn and TurnBack play or rewind both page
 * models together and set goBack to record which way the page went. Turned reports completion once
 * the left page's LoopNumber reaches zero. Update advances the camera and models; Draw renders
 * whatever state Update left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// This is a 3D scene that adds the book and pages to the background.
    /// </summary>
    public class PlayGameScene : Scene3D
    {
        /// <summary>
        /// Sized to the back buffer and cleared on every Draw, so its contents last only for a
        /// single frame.
        /// </summary>
        private RenderTarget2D bookTarget;

        private Effect bookEffect;

        public event PageTurnedHandler pageTurned;

        private Camera3D cam = new Camera3D(GameManager.graphics.GraphicsDevice.Viewport,
            new Vector3(-2.8f, 7f, .11f), new Vector3(-2.8f, 0f, .1f));

        private XNAModel bookModel = new XNAModel();

        private XNAModel pageModelLeft = new XNAModel();

        private XNAModel pageModelRight = new XNAModel();

        private Sprite background = new Sprite("wood table background");

        /// <summary>
        /// Set true by TurnBack and false by Turn, so it always records the direction of the latest
        /// page turn.
        /// </summary>
        public bool goBack = false;

        /// <summary>
        /// This is contstructor for the PlayGameScene class.
        /// </summary>
        public PlayGameScene()
        {
            bookModel.AddModel("book close", GameManager.content);

            bookModel.AddModelAnimation("book close", GameManager.content);

            // The book starts at the end of its clip and at X = 0.7, the position the menu scene
            // slides it to when open.
            bookModel.CurrentAnimation.SetTimePosition(1);

            bookModel.Position = new Vector3(.7f, 0, 0);

            pageModelLeft.AddModel("book turn", "Page Turn Left", GameManager.content);

            pageModelLeft.AddModelAnimation("book turn", "Page Turn Left", GameManager.content, 1);

            pageModelLeft.CurrentAnimation.SetTimePosition(1);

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
            // The target has its own 24-bit depth buffer so the models depth-test correctly off
            // screen. Its size equals the back buffer, so it lands one-to-one when drawn at the
            // origin.
            bookTarget = new RenderTarget2D(GameManager.graphics.GraphicsDevice,
                		            		GameManager.graphics.GraphicsDevice.PresentationParameters.BackBufferWidth,
                			            		GameManager.graphics.GraphicsDevice.PresentationParameters.BackBufferHeight,
                				            	false,
				                            	SurfaceFormat.Color,
				                            	DepthFormat.Depth24Stencil8,
                				            	3,
				                            	RenderTargetUsage.DiscardContents);

            background.LoadContent(GameManager.content);

            bookEffect = GameManager.content.Load<Effect>("AllPurposeEffect");

            base.LoadContent();
        }

        public void Turn()
        {
            pageModelLeft.CurrentAnimation.SetTimePosition(1);

            pageModelLeft.Play("book turn", 1, false);

            pageModelRight.CurrentAnimation.SetTimePosition(1);

            pageModelRight.Play("book turn", 1, false);

            GameManager.audio.PlaySound("Page Turn");

            goBack = false;
        }

        /// <summary>
        /// Runs the same turn animation in reverse from time 0, so the page sweeps back the other
        /// way.
        /// </summary>
        public void TurnBack()
        {
            pageModelLeft.CurrentAnimation.SetTimePosition(0);

            pageModelLeft.Rewind("book turn", 1, false);

            pageModelRight.CurrentAnimation.SetTimePosition(0);

            pageModelRight.Rewind("book turn", 1, false);

            GameManager.audio.PlaySound("Page Turn");

            goBack = true;
        }

        /// <summary>
        /// Returns false while the left page still has loops remaining. With no animation at all,
        /// it returns true.
        /// </summary>
        public bool Turned()
        {
            if(pageModelLeft.CurrentAnimation != null)
                if (pageModelLeft.CurrentAnimation.LoopNumber > 0)
                    return false;

            return true;
        }

        public override void Update(GameTime gameTime)
        {
            cam.Update(gameTime);

            bookModel.Update(gameTime);

            pageModelLeft.Update(gameTime);

            pageModelRight.Update(gameTime);

            Turned();

            base.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, Matrix transform)
        {
            RasterizerState rasterizerState = new RasterizerState();

            // Clearing to transparent means that only pixels covered by the models hide the
            // background when the target is composited.
            GameManager.graphics.GraphicsDevice.SetRenderTarget(bookTarget);

            GameManager.graphics.GraphicsDevice.Clear(Color.Transparent);

            rasterizerState.CullMode = CullMode.None;

			GameManager.graphics.PreferMultiSampling = true;

			// The previous frame's SpriteBatch pass left alpha blending on and depth testing off,
			// so both are reset before the 3D pass.
			GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;

			GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

			rasterizerState.CullMode = CullMode.None;

			GameManager.graphics.GraphicsDevice.RasterizerState = rasterizerState;

            bookModel.Draw(cam.Projection, cam.View);

            rasterizerState = new RasterizerState();

			// The book is drawn with no culling, and the pages with counter-clockwise faces
			// culled, in the same way as the menu scene.
			rasterizerState.CullMode = CullMode.CullCounterClockwiseFace;

			GameManager.graphics.GraphicsDevice.RasterizerState = rasterizerState;

            // Pages whose animation has finished are left out of the image, so only a turning page
            // appears.
            if(pageModelRight.CurrentAnimation.CurrentState != ModelAnimation.AnimationState.Finished)
                pageModelRight.Draw(cam);

            if (pageModelLeft.CurrentAnimation.CurrentState != ModelAnimation.AnimationState.Finished)
                pageModelLeft.Draw(cam);

            // Switching back to the back buffer is required before bookTarget can be sampled as a
            // texture below.
            GameManager.graphics.GraphicsDevice.SetRenderTarget(null);

            // The same transform applies to the background and the book image, so the two move and
            // scale together.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend,
                              null, null, null, null, transform);

            background.Draw(spriteBatch, new Vector2(640, 360), Color.White);

            spriteBatch.Draw(bookTarget, Vector2.Zero, Color.White);

            spriteBatch.End();

            base.Draw(spriteBatch);
        }
    }
}
