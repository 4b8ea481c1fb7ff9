/*
 * Keeps a fixed pool of five planets in a Farseer world, activating one inactive planet about
 * every 7.77 seconds and reusing planets that fall too low. Update runs the drop timer first, then
 * updates each planet. A planet whose Y passes 700 pixels, converted to simulation units, is reset
 * and moved to the end of the list, so the next activation picks the earliest inactive planet in
 * list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XNALibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;


namespace Book_of_Biblets
{
    public class PlanetManager
    {
        World world;
        public List<Planet> planets = new List<Planet>();
        /// <summary>
        /// Starts at zero, so the first Update pushes it below zero and activates a planet at once.
        /// </summary>
        TimeSpan timeTilNext = TimeSpan.FromSeconds(0f);


        public PlanetManager(World world)
        {
            this.world = world;

            planets.Add(new Planet("JacobsLadder//Game//planet 1", this.world));
            planets.Add(new Planet("JacobsLadder//Game//planet 2", this.world));
            planets.Add(new Planet("JacobsLadder//Game//planet 3", this.world));
            planets.Add(new Planet("JacobsLadder//Game//planet 4", this.world));
            planets.Add(new Planet("JacobsLadder//Game//planet 5", this.world));
        }

        /// <summary>
        /// Loads content like the images for the planets
        /// </summary>
        /// <param name="content"></param>
        public void LoadContent(ContentManager content)
        {
            for (int i = 0; i < planets.Count; i++)
            {
                planets[i].LoadContent(content);
            }
        }

        /// <summary>
        /// Calls Update for the Planets
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            DropPlanet(gameTime);

            for (int i = 0; i < planets.Count; i++)
            {
                planets[i].Update(gameTime);

                if (planets[i].Position.Y > ConvertUnits.ToSimUnits(700f))
                {
                    planets[i].Reset();
                    // Inserting at the end and then removing the first occurrence of the same
                    // reference moves the planet from index i to the end; for example [A,B,C] with
                    // A reset becomes [B,C,A].
                    planets.Insert(planets.Count, planets[i]);
                    planets.Remove(planets[i]);
                }
            }
        }

        /// <summary>
        /// Activates a new planet every so often
        /// </summary>
        /// <param name="gameTime"></param>
        public void DropPlanet(GameTime gameTime)
        {
            timeTilNext -= gameTime.ElapsedGameTime;

            // If every planet is already active, the timer is not reset and stays negative, so the
            // check repeats each frame until a planet becomes inactive.
            if (timeTilNext < TimeSpan.Zero)
            {
                for (int i = 0; i < planets.Count; i++)
                {
                    if (planets[i].Active == false)
                    {
                        planets[i].Active = true;
                        timeTilNext = TimeSpan.FromSeconds(7.77f);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Calls Draw() for Planets
        /// </summary>
        /// <param name="batch"></param>
        public void Draw(SpriteBatch batch)
        {
            for (int i = 0; i < planets.Count; i++)
            {
                planets[i].Draw(batch);
            }
        }
    }
}
