using XNALibrary;
using Microsoft.Xna.Framework;


namespace Book_of_Biblets
{
    /// <summary>
    /// One print image whose opacity follows its age in seconds.
    /// </summary>
    public class HoovePrints
    {
        public float age;
        public Sprite image;

        public HoovePrints(Vector2 loc, Vector2 scale)
        {
            age = 0;
            image = new Sprite("AreWeThereYet//hoof print");
            image.Position = loc;
            image.Scale = scale;
        }

        /// <summary>
        /// Determines how long the donkey has been through the level since the hoofprint was left
        /// </summary>
        /// <param name="gameTime"></param>
        public void AgeMore(GameTime gameTime)
        {
            age += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        /// <summary>
        /// Slowly fades out the hoofprint
        /// </summary>
        public void FadeOut()
        {
            // Opacity goes from 1 to 0 over 10 seconds of age; at 2.5 seconds it is 0.75.
            image.Opacity = MathHelper.Lerp(1, 0, age / 10);
        }
    }
}
