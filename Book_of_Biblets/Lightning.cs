/*
 * Flashes a lightning sprite with a thunder sound at random intervals. Update advances the
 * animation and counts the timer down. When the timer runs out, Strike plays the bolt animation
 * and picks a random flip, position and next delay. Draw shows the sprite only while that
 * animation runs. LoadContent must be called before Draw.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace Book_of_Biblets
{
    public class Lightning
    {
        public bool Enabled { get { return enabled; } set { enabled = value; } }
        private Sprite image = new Sprite("Water-Logged//lightning1", 1, 10, 350, 391, 10, 15);
        private SoundCue thunder = new SoundCue();

        private TimeSpan timeTilNextStrike = TimeSpan.Zero;
        private Random rand = new Random();

        private bool enabled = true;

        public Lightning()
        {
            // NextDouble returns a value in [0, 1), so the first strike comes within 0 to 10
            // seconds.
            timeTilNextStrike = TimeSpan.FromSeconds(rand.NextDouble() * 10);
            image.Position = new Vector2(rand.Next(128, 1152), 72 + image.Origin.Y);
            image.Play(0);
            image.Scale = new Vector2(0.777f);
        }

        public void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            image.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            image.Update(gameTime);

            timeTilNextStrike -= gameTime.ElapsedGameTime;
            // Disabling only blocks strikes; the timer keeps falling, so re-enabling strikes on
            // the next Update.
            if(timeTilNextStrike <= TimeSpan.Zero && enabled)
                Strike();
        }

        public void Strike()
        {
            image.Play(1);
            // Next(2) yields 0 or 1, so each orientation is chosen about half the time.
            switch (rand.Next(2))
            {
                case 0: { image.Effect = SpriteEffects.FlipVertically; break; }
                case 1: { image.Effect = SpriteEffects.None; break; }
            }
            timeTilNextStrike = TimeSpan.FromSeconds(rand.NextDouble() * 10);
            // The constructor's position is never drawn: a bolt shows only after Strike, which
            // places it here.
            image.Position = new Vector2(rand.Next(128, 1152), 72 + image.Origin.Y * image.Scale.Y);
            GameManager.audio.PlaySound("Thunder");
        }

        public void Draw(SpriteBatch batch)
        {
            // LoopNumber counts the loops still to play, so the bolt is drawn only while a
            // strike's single loop runs.
            if (image.LoopNumber > 0)
                image.Draw(batch, new Color(255, 255, 255));
        }
    }
}
