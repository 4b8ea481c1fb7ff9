using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using XNALibrary;

namespace Book_of_Biblets
{
    //Button to light up in the Abram's Maze game
    public class LightButton
    {
        //Where the button is in the maze
        public int locX;
        public int locY;
        private AbramsMazePiece myAbram;
        public Sprite image = new Sprite("AreWeThereYet//Game//switch");
        public bool pressed = false;

        /// <summary>
        /// abram is read on every Update, so it must not be null.
        /// </summary>
        public LightButton(AbramsMazePiece abram, int locX, int locY)
        {
            myAbram = abram;
            this.locX = locX;
            this.locY = locY;
        }

        public void LoadContent(ContentManager content)
        {
            image.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            // Once lit the switch stays lit; the sound plays only on the first frame Abram stands
            // on it.
            if (pressed)
                return;

            //If Abram is in the same spot, light up the button
            if (myAbram.locX == locX && myAbram.locY == locY)
            {
                pressed = true;
                GameManager.audio.PlaySound("Switch");
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // A pressed switch is no longer drawn.
            if(!pressed)
                image.Draw(spriteBatch, position, Color.Yellow);
        }
    }
}
