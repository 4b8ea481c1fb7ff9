/*
 * Moves a donkey sprite sideways while it walks and leaves fading hoof prints behind it. Walk and
 * Stop only set a state flag. Update, called once per frame, advances the animation, ages and
 * removes old prints, then moves the donkey and may lay new prints depending on the current
 * animation frame. LoadContent must run before Draw. Each print loads its own image through
 * GameManager.content when it is created. Draw puts the prints under the donkey and does nothing
 * when enabled is false.
 */
using System.Collections.Generic;
using XNALibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Book_of_Biblets
{
    public class Donkey
    {
        enum DonkeyStates { stopped, walking };
        public enum DonkeyDirection { left, right };

        /// <summary>
        /// The donkey starts stopped, so it stays on frame 0 until Walk is called; the constructor
        /// replaces the default direction.
        /// </summary>
        DonkeyStates currState = DonkeyStates.stopped;
        DonkeyDirection currDir = DonkeyDirection.left;

        /// <summary>
        /// Scale sizes the sprite in Draw, multiplies every hoof print offset and also sets the
        /// walking speed through its length.
        /// </summary>
        Vector2 position, scale;

        Sprite donkeySprite;
        /// <summary>
        /// Prints are added in pairs, one fore and one hind, and ManagePrints removes them once
        /// they are older than 10 seconds.
        /// </summary>
        List<HoovePrints> hoofPrints;
        SoundCue walk;

        /// <summary>
        /// Only Draw checks this flag; Update still moves the donkey and lays prints while it is
        /// disabled.
        /// </summary>
        public bool enabled = true;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        

        /// <summary>
        /// Constructor
        /// </summary>
        public Donkey(Vector2 position, Vector2 scale, DonkeyDirection dir)
        {
            donkeySprite = new Sprite("AreWeThereYet//donkey", 1, 15, 260, 230, 15, 10f);
            this.position = position;

            this.scale = scale;

            hoofPrints = new List<HoovePrints>();

            currDir = dir;
        }

        /// <summary>
        /// Sets up content
        /// </summary>
        /// <param name="content"></param>
        public void LoadContent(ContentManager content)
        {
            donkeySprite.LoadContent(content);
        }

        #region Walking Methods

        /// <summary>
        /// Change state to walking
        /// </summary>
        public void Walk()
        {
            currState = DonkeyStates.walking;
        }

        /// <summary>
        /// Change state to stopped
        /// </summary>
        public void Stop()
        {
            currState = DonkeyStates.stopped;
        }


        /// <summary>
        /// Manages the updating of sprite frames, depending on state
        /// It also manages hoof print leaving
        /// </summary>
        /// <param name="gameTime"></param>
        public void ManageWalking(GameTime gameTime)
        {
            if (currState == DonkeyStates.walking)
            {
                if (currDir == DonkeyDirection.left)
                {
                    donkeySprite.Effect = SpriteEffects.FlipHorizontally;

                    // Distance for this update is FPS times elapsed seconds times the length of
                    // scale, times 5. At 10 FPS, 1/60 s and scale (1,1) that is 10 × 0.0167 ×
                    // 1.414 × 5 ≈ 1.18 pixels. FPS is 0 after Stop, so the first walking update
                    // after a stop moves nothing until FPS is set back to 10 below.
                    Vector2 gotoVector = new Vector2((donkeySprite.FPS * (float)gameTime.ElapsedGameTime.TotalSeconds) * scale.Length(), 0);
                    gotoVector *= 5f;   //Speed of the donkey

                    position -= gotoVector;
                    donkeySprite.FPS = 10;

                    //Leave a hoof print
                    if ((int)donkeySprite.CurrFrame == 5)
                    {
                        // Frames 5 and 12 are the points in the walk cycle that lay a pair of
                        // prints. The cast truncates CurrFrame, so any value from 5.0 up to 6.0
                        // matches. Offsets are in unscaled sprite pixels and are multiplied by
                        // scale, so at scale (0.5,0.5) the fore print lands at (-24.5, 52.5) from
                        // position.
                        Vector2 forePrintLoc = new Vector2(-49, 105) * scale;  //Position of the print relative to the donkey
                        Vector2 hindPrintLoc = new Vector2(30, 98) * scale;

                        HoovePrints forePrint = new HoovePrints(position + forePrintLoc, scale);
                        forePrint.image.LoadContent(GameManager.content);

                        HoovePrints hindPrint = new HoovePrints(position + hindPrintLoc, scale);
                        hindPrint.image.LoadContent(GameManager.content);

                        hoofPrints.Add(forePrint);
                        hoofPrints.Add(hindPrint);
                    }
                    if ((int)donkeySprite.CurrFrame == 12)
                    {
                        Vector2 forePrintLoc = new Vector2(-60, 95) * scale;  //Position of the print relative to the donkey
                        Vector2 hindPrintLoc = new Vector2(40, 105) * scale;

                        HoovePrints forePrint = new HoovePrints(position + forePrintLoc, scale);
                        forePrint.image.LoadContent(GameManager.content);

                        HoovePrints hindPrint = new HoovePrints(position + hindPrintLoc, scale);
                        hindPrint.image.LoadContent(GameManager.content);

                        hoofPrints.Add(forePrint);
                        hoofPrints.Add(hindPrint);
                    }
                }
                // This mirrors the left branch: movement is added instead of subtracted, and the x
                // of every print offset is negated.
                if (currDir == DonkeyDirection.right)
                {
                    donkeySprite.Effect = SpriteEffects.None;

                    Vector2 gotoVector = new Vector2((donkeySprite.FPS * (float)gameTime.ElapsedGameTime.TotalSeconds) * scale.Length(), 0);
                    gotoVector *= 5f;   //Speed of the donkey

                    position += gotoVector;
                    donkeySprite.FPS = 10;

                    if ((int)donkeySprite.CurrFrame == 5)
                    {
                        Vector2 forePrintLoc = new Vector2(49, 105) * scale;  //Position of the print relative to the donkey
                        Vector2 hindPrintLoc = new Vector2(-30, 98) * scale;

                        HoovePrints forePrint = new HoovePrints(position + forePrintLoc, scale);
                        forePrint.image.LoadContent(GameManager.content);

                        HoovePrints hindPrint = new HoovePrints(position + hindPrintLoc, scale);
                        hindPrint.image.LoadContent(GameManager.content);

                        hoofPrints.Add(forePrint);
                        hoofPrints.Add(hindPrint);
                    }
                    if ((int)donkeySprite.CurrFrame == 12)
                    {
                        Vector2 forePrintLoc = new Vector2(60, 95) * scale;  //Position of the print relative to the donkey
                        Vector2 hindPrintLoc = new Vector2(-40, 105) * scale;

                        HoovePrints forePrint = new HoovePrints(position + forePrintLoc, scale);
                        forePrint.image.LoadContent(GameManager.content);

                        HoovePrints hindPrint = new HoovePrints(position + hindPrintLoc, scale);
                        hindPrint.image.LoadContent(GameManager.content);

                        hoofPrints.Add(forePrint);
                        hoofPrints.Add(hindPrint);
                    }
                    
                }
            }
            else
            {
                //Stop everything
                donkeySprite.FPS = 0;
                // A stopped donkey is held on frame 0 with FPS 0 for as long as it stays stopped.
                donkeySprite.CurrFrame = 0;
            }
            
            
        }

        /// <summary>
        /// Manage any hoof prints left in the level; basically fades out and removes them
        /// </summary>
        /// <param name="gameTime"></param>
        public void ManagePrints(GameTime gameTime)
        {
            // Each print adds the elapsed seconds to its age, and its opacity becomes 1 minus
            // age/10. A print is half transparent at 5 seconds and is dropped from the list once
            // its age passes 10.
            for (int i = 0; i < hoofPrints.Count; i++)
            {
                hoofPrints[i].AgeMore(gameTime);
                hoofPrints[i].FadeOut();
                if (hoofPrints[i].age > 10)
                    hoofPrints.Remove(hoofPrints[i]);
            }
        }

        #endregion

        /// <summary>
        /// Calls the necessary methods for the Update step
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // The sprite advances its frame before ManageWalking reads CurrFrame, and old prints
            // are aged before new ones are added, so fresh prints start at age 0.
            donkeySprite.Update(gameTime);
            ManagePrints(gameTime);
            ManageWalking(gameTime);
        }

        /// <summary>
        /// Draws any hoof prints and the donkey, if enabled
        /// </summary>
        /// <param name="batch"></param>
        public void Draw(SpriteBatch batch)
        {
            if (enabled)
            {
                // Prints are drawn first so the donkey covers them; scale is reapplied on every
                // draw because this class owns it.
                for (int i = 0; i < hoofPrints.Count; i++)
                {
                    hoofPrints[i].image.Draw(batch);
                }
                donkeySprite.Scale = scale;
                donkeySprite.Draw(batch, position, Color.White);
            }

            
        }
    }
}
