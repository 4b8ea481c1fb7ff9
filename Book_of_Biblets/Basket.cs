using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// This class defines the player on the screen.  Player movements to the left and right.
    /// </summary>
    public class Basket
    {
        private Sprite basketBack = new Sprite("LetThereBeLight//Game//basket back");

        private Sprite basketFront = new Sprite("LetThereBeLight//Game//basket front");

        /// <summary>
        /// The default position of the Player.
        /// </summary>
        private Vector2 pos;

        /// <summary>
        /// The default box of the Player.
        /// </summary>
        private Rectangle box;
        
        /// <summary>
        /// Constructor for the Basket class where the user
        /// sets the position of the player on the screen.
        /// </summary>
        /// <param name="pos">The position of the player on the screen.</param>
        public Basket(Vector2 pos)
        {
            this.pos = pos;

            // This is an 85×20 catch area; its position is set each Update to 44 left of and 7
            // above the basket position.
            box = new Rectangle(-44, 0, 85, 20);
        }

        /// <summary>
        /// Loads the basket graphics
        /// </summary>
        /// <param name="content">The content manager to load from</param>
        public void LoadContent(ContentManager content)
        {
            basketBack.LoadContent(content);

            basketFront.LoadContent(content);

            basketBack.Scale = new Vector2(.5f);

            basketFront.Scale = new Vector2(.5f);
        }

        /// <summary>
        /// This function is called to check for input on the player.
        /// </summary>
        public void HandleInput()
        {
            if (GameManager.input.IsHoldingKey(Keys.Left) ||
                GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadLeft)
                || GameManager.input.PrevThumbStickPositionX(GameManager.player.Index, false) < -.2f)
            {
                // 9 pixels per update in each direction; holding both keys or both directions
                // cancels out.
                pos.X -= 9;
            }

            if (GameManager.input.IsHoldingKey(Keys.Right) ||
                GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadRight)
                || GameManager.input.PrevThumbStickPositionX(GameManager.player.Index, false) > .2f)
            {
                pos.X += 9;
            }

            // clamp the basket
            pos.X = MathHelper.Clamp(pos.X, GameManager.screens.safeArea.Left,
            		                 GameManager.screens.safeArea.Right);
        }

        /// <summary>
        /// This function is called to update the basket's location and collision.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            box.Location = new Point((int)pos.X - 44, (int)pos.Y - 7);
        }

        public bool Catch(Star star)
        {
            // A catch is tested only at the star's position point, truncated to integers, against
            // the box as it was placed in the last Update.
            if (box.Contains((int)star.position.X, (int)star.position.Y))
            {
                GameManager.audio.PlaySound("Magic Wand");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws the back of the basket.
        /// </summary>
        /// <param name="batch">To draw the player</param>
        public void DrawBack(SpriteBatch batch)
        {
            basketBack.Draw(batch, pos, Color.White);
        }

        /// <summary>
        /// Draws the front of the basket.
        /// </summary>
        /// <param name="batch">To draw the player</param>
        public void DrawFront(SpriteBatch batch)
        {
            // The front is offset by (2, 36) so it overlaps stars drawn between the back and front
            // layers.
            basketFront.Draw(batch, pos + new Vector2(2, 36), Color.White);
        }

        public void Draw(PrimitiveBatch batch)
        {
            XNALibrary.Rectangle2D.Draw(batch, box, Color.Orange);
        }
    }
}
