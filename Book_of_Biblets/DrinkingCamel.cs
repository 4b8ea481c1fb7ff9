/*
 * Animates a horizontally flipped camel sprite at three-quarter scale, starting with Play(0) and
 * calling Play(1) again after each random wait of 4 to 11 seconds. Each frame its opacity is
 * copied from the public opacity field.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using XNALibrary;

namespace Book_of_Biblets
{
    public class DrinkingCamel
    {
        /// <summary>
        /// Static, so every camel draws its wait times from one shared generator.
        /// </summary>
        private static Random rand = new Random();

        private Sprite texture = new Sprite("TowerOfBabel//camels", 1, 6, 50, 40, 6, 5f);
        /// <summary>
        /// Starts at zero, so the first Update with any elapsed time goes below zero and calls
        /// Play(1) at once.
        /// </summary>
        private TimeSpan timeTilDrink = TimeSpan.Zero;
        public float opacity;

        public DrinkingCamel(Vector2 pos)
        {
            texture.Play(0);
            texture.Position = pos;
            texture.Effect = SpriteEffects.FlipHorizontally;
            texture.Scale = new Vector2(.75f);
        }

        public void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            texture.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            texture.Update(gameTime);
            // Copied after the sprite's own Update, so a change to opacity shows on the next
            // frame's update.
            texture.Opacity = opacity;
            timeTilDrink -= gameTime.ElapsedGameTime;
            if (timeTilDrink < TimeSpan.Zero)
            { 
                // Random.Next excludes its upper bound, so waits are whole seconds from 4 to 11.
                timeTilDrink = TimeSpan.FromSeconds(rand.Next(4,12));
                texture.Play(1);
            }
        }

        public void Draw(SpriteBatch batch)
        {
            texture.Draw(batch);
        }
    }
}
