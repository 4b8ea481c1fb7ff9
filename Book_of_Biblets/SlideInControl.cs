/*
 * Animates an on-screen button prompt, an icon plus a label, that slides between two points while
 * fading. Update moves a half-second timer forward or back and derives both position and opacity
 * from it, and Draw renders at those values. Callers steer it with engaged and holdBack, and read
 * offScreen once a backward slide has reached the start point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Book_of_Biblets
{
    public class SlideInControl
    {
        public enum ButtonType
        {
            dpad,
            back,
            x,
            y,
            a,
            b,
            start
        }
        /// <summary>
        /// Only Update assigns this, so Draw shows the default origin until Update has run once.
        /// </summary>
        private Vector2 position;
        private Vector2 start;
        private Vector2 end;
        public ButtonType myButton = ButtonType.a;
        public string myString = "";
        private float opacity = 1.0f;
        /// <summary>
        /// Kept between zero and half a second; doubled, it gives the 0 to 1 lerp amount.
        /// </summary>
        private TimeSpan slideTime = TimeSpan.Zero;
        private Color myColor = Color.White;
        public bool engaged = true;
        public bool offScreen = false;
        public bool holdBack = false;

        public SlideInControl( ButtonType button, string myString, Vector2 start, Vector2 end)
        {
            this.myButton = button;
            this.myString = myString;
            this.start = start;
            this.end = end;
        }

        public SlideInControl(ButtonType button, string myString, Vector2 start, Vector2 end, Color color)
        {
            this.myButton = button;
            this.myString = myString;
            this.start = start;
            this.end = end;
            this.myColor = color;
        }

        public void Update(GameTime gameTime)
        {
            // Engaged without holdBack slides forward; holdBack or disengaged both slide backward
            // with identical steps.
            if (engaged && !holdBack)
            {
                slideTime += gameTime.ElapsedGameTime;
                // The clamp keeps the lerp amount within 0..1; for example, 0.25 s gives 0.5,
                // which is halfway from start to end at half opacity.
                slideTime = TimeSpan.FromSeconds(MathHelper.Clamp((float)slideTime.TotalSeconds, 0f, 0.5f));
                position = Vector2.Lerp(start, end, (float)slideTime.TotalSeconds * 2);
                opacity = MathHelper.Lerp(0f, 1f, (float)slideTime.TotalSeconds * 2);
            }
            else if(holdBack)
            {
                slideTime -= gameTime.ElapsedGameTime;
                slideTime = TimeSpan.FromSeconds(MathHelper.Clamp((float)slideTime.TotalSeconds, 0f, 0.5f));
                position = Vector2.Lerp(start, end, (float)slideTime.TotalSeconds * 2);
                opacity = MathHelper.Lerp(0f, 1f, (float)slideTime.TotalSeconds * 2);
                // This is raised only once the slide is fully back at start and fully transparent.
                if (slideTime == TimeSpan.Zero)
                    offScreen = true;
            }
            else
            {
                slideTime -= gameTime.ElapsedGameTime;
                slideTime = TimeSpan.FromSeconds(MathHelper.Clamp((float)slideTime.TotalSeconds, 0f, 0.5f));
                position = Vector2.Lerp(start, end, (float)slideTime.TotalSeconds * 2);
                opacity = MathHelper.Lerp(0f, 1f, (float)slideTime.TotalSeconds * 2);
                if (slideTime == TimeSpan.Zero)
                    offScreen = true;
            }
        }

        public void Draw(SpriteBatch batch, XNALibrary.Sprite icon)
        {
            // The passed sprite keeps this 0.35 scale after the call.
            icon.Scale = new Vector2(0.35f);
            icon.Draw(batch, position, Color.White * opacity);
            // The label sits 25 px right of and 3 px below the icon, and fades with it.
            XNALibrary.GameManager.gameText["Trivia"].Draw(myString, position + new Vector2(25f,3f), myColor * opacity, 0, XNALibrary.Text.Justification.Left);
        }
        
    }
}
