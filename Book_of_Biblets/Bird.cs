/*
 * Flies a dove sprite across the screen at height 150, one pass at a time, and lets it drop at
 * most one egg per pass into the shared physics world. A countdown timer restarts the bird from
 * alternating sides with a random speed and delay. The bird keeps its current egg so that it can
 * update and draw it, and the egg's explode event clears that reference.
 */
using System;
using Microsoft.Xna.Framework;
using XNALibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using FarseerPhysics;

namespace Book_of_Biblets {
	public class Bird {
		Sprite texture;
		Vector2 position;
		Vector2 velocity;
		World world;
		Egg myEgg;
		Random rand = new Random();
		TimeSpan timeTilNext = TimeSpan.FromSeconds(12);
		bool eggDropped = false;
		bool leftSide = true;

		public Bird(World world) {
			this.world = world;
			texture = new Sprite("TowerOfBabel//Game//dove", 1, 2, 80, 95, 2, 10);
			position = new Vector2(-230, 150);
			// rand.Next(7, 15) gives a speed of 7 to 14 pixels per update.
			velocity = new Vector2(rand.Next(7, 15), 0);
			// The throwaway egg sits far off screen and is cleared at once. Setting leftSide to
			// false makes the first timer expiry restart the bird from the right.
			myEgg = new Egg(this.world, new Vector2(-10000, -10000), ConvertUnits.ToSimUnits(velocity * 7.77f));
			myEgg.LoadContent(GameManager.content);
			myEgg_eggExplodes();
			leftSide = false;
		}
		void myEgg_eggExplodes() {
			myEgg = null;
		}

		public void LoadContent(ContentManager content) {
			texture.LoadContent(content);
		}

		public bool DropEgg() {
			// An egg can drop only once per pass, and only while X is strictly between 100 and
			// 1100.
			if (!eggDropped && position.X > 100 && position.X < 1100) {
				// The egg starts 10 pixels below the bird, with the bird's velocity times 7.77
				// converted to simulation units.
				myEgg = new Egg(world, position + new Vector2(0, 10), ConvertUnits.ToSimUnits(velocity * 7.77f));
				myEgg.LoadContent(GameManager.content);
				myEgg.eggExplodes += new EggHandler(myEgg_eggExplodes);
				eggDropped = true;
				return true;
			}
			return false;
		}

		public void Update(GameTime gameTime) {
			texture.Position = position;
			texture.Update(gameTime);
			// The sprite gets the position from before this step, so the drawn bird is one step
			// behind.
			position += velocity;

			timeTilNext -= gameTime.ElapsedGameTime;
			if (timeTilNext < TimeSpan.Zero) {
				if (leftSide) {
					// rand.Next(7, 12) gives a delay of 7 to 11 whole seconds.
					timeTilNext = TimeSpan.FromSeconds(rand.Next(7, 12));
					position = new Vector2(-230, 150);
					velocity = new Vector2(rand.Next(7, 15), 0);
					texture.Effect = SpriteEffects.None;
					eggDropped = false;
					leftSide = false;
				}
				else {
					timeTilNext = TimeSpan.FromSeconds(rand.Next(7, 12));
					position = new Vector2(1330, 150);
					velocity = new Vector2(-rand.Next(7, 15), 0);
					texture.Effect = SpriteEffects.FlipHorizontally;
					eggDropped = false;
					leftSide = true;
				}
			}
			if (myEgg != null)
				myEgg.Update(gameTime);
		}

		public void Draw(SpriteBatch batch) {
			texture.Draw(batch);
			if (myEgg != null) {
				myEgg.Draw(batch);
			}
		}
	}
}
