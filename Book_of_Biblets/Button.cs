/*
 * A switch tied to one Bar. The first Update that finds the maze piece on the switch's grid cell
 * retracts the bar and plays a sound. After that the switch does nothing and is no longer drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using XNALibrary;

namespace Book_of_Biblets
{
    public class Button
    {
        public int locX, locY;
        public Sprite image = new Sprite("AreWeThereYet//Game//switch");

        bool pressed = false;
        Bar myBar;
        AbramsMazePiece myAbram;

        Color myColor;

        public Button(AbramsMazePiece abram, Bar bar, int locX, int locY, Color col)
        {
            myAbram = abram;
            myBar = bar;
            this.locX = locX;
            this.locY = locY;
            myColor = col;
        }
        
        public void LoadContent(ContentManager content)
        {
            image.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            // Latched, so a piece that stays on the cell or comes back to it triggers Retract only
            // once.
            if (pressed) return;

            if (myAbram.locX == locX && myAbram.locY == locY)
            {
                myBar.Retract();
                pressed = true;
                GameManager.audio.PlaySound("Switch");
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            if (!pressed)
                image.Draw(spriteBatch, position, myColor);
        }
    }
}
