using System;
using System.Collections.Generic;
using System.Reflection;
using Book_of_Biblets;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The two physics mini-games played through on the Farseer stand-in, in the full version,
    /// from the chapter pages: The Sky is Falling with a pad, Stairway to Heaven with keys.
    /// </summary>
    [Collection("Game")]
    public class PhysicsGameTests
    {
        private readonly GameFixture fixture;

        public PhysicsGameTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private static FieldInfo Field(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
                if (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) != null)
                    return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Reads a field the game keeps to itself.
        /// </summary>
        private static T Get<T>(object owner, string name)
        {
            return (T)Field(owner.GetType(), name).GetValue(owner);
        }

        private static Screen Active { get { return GameManager.screens.activeScreen; } }

        private void Until(Func<bool> condition, int frames)
        {
            for (int i = 0; i < frames && !condition(); i++)
                fixture.Step();
            Assert.True(condition());
        }

        private void Tap(Keys key)
        {
            fixture.Hold(key);
            fixture.Step();
            fixture.Hold();
            fixture.Step();
        }

        /// <summary>
        /// From the main menu through the book to the third entry of the given chapter page.
        /// </summary>
        private Screen Open(int page, string name)
        {
            fixture.RunUntil(() => Active.myName == "MainMenu" && Active.currentScreenState == Screen.ScreenState.Active, 10);
            MainMenuScreen menu = (MainMenuScreen)Active;
            if (!menu.scene.BookIsOpen())
                Tap(Keys.Space);
            Until(() => menu.scene.BookIsOpen(), 300);
            while (menu.selectedEntry != 0)
                Tap(Keys.Up);
            string[] pages = { "MainMenu", "FirstChaps", "SecondChaps", "ThirdChaps" };
            for (int i = 1; i <= page; i++)
            {
                Tap(i == 1 ? Keys.Space : Keys.Right);
                Until(() => Active.myName == pages[i] && Active.currentScreenState == Screen.ScreenState.Active, 600);
            }
            while (((MenuScreen)Active).selectedEntry != 2)
                Tap(Keys.Down);
            Tap(Keys.A);
            Until(() => Active.myName == name && Active.currentScreenState == Screen.ScreenState.Active, 900);
            return Active;
        }

        /// <summary>
        /// Plays in the full version as player one, whose save file is put back afterwards, and
        /// returns to the main menu.
        /// </summary>
        private void FullVersion(Action play)
        {
            MenuTests.WithoutTheSaveFile(file =>
            {
                Guide.SimulateTrialMode = false;
                try
                {
                    play();
                }
                finally
                {
                    fixture.Hold();
                    // Out of the Stars popup with A, as a player leaves it, so the chapter page zooms
                    // back out and releases the game before the menu comes back.
                    for (int i = 0; i < 100 && Active.myName.StartsWith("Stars"); i++)
                    {
                        Tap(Keys.A);
                        fixture.Step(10);
                    }
                    fixture.Step(200);
                    GameManager.screens.SwapScreen(Active.myName, "MainMenu");
                    fixture.Step(30);
                    Guide.SimulateTrialMode = true;
                    GameManager.data = new SaveData();
                }
            });
        }

        /// <summary>
        /// The score and best the stars popup shows.
        /// </summary>
        private static int[] Shown()
        {
            return new[] { Get<int>(Active, "score"), Get<int>(Active, "best") };
        }

        private static SaveData Saved()
        {
            return GameManager.devices.LoadGame("BOBCreation", GameManager.player.Gamertag(PlayerIndex.One));
        }

        [Fact]
        public void SkyIsFallingEggsBreakBricksAndTheEmptiedTowerEndsTheRound()
        {
            FullVersion(() =>
            {
                using (VirtualPad pad = new VirtualPad())
                {
                    Screen sky = Open(2, "GreekToMe");
                    List<BrickBase> bricks = Get<List<BrickBase>>(sky, "bricks");
                    Bird bird = Get<Bird>(sky, "bird");
                    Action pressA = () => { pad.Button(VirtualPad.A, true); fixture.Step(); pad.Button(VirtualPad.A, false); fixture.Step(); };

                    pressA(); // starts the round; the dove enters from the left
                    Until(() => Get<Vector2>(bird, "position").X > 480, 200);
                    pressA(); // drops an egg over the tower
                    Until(() => bricks.Count < 50, 150);
                    Assert.Equal(Screen.ScreenState.Active, sky.currentScreenState);

                    // The rest are knocked out the game's own way, which ends the round.
                    foreach (BrickBase brick in bricks.ToArray())
                        brick.Die();
                    fixture.Step();
                    Assert.Equal("Stars2", Active.myName);
                    Assert.Equal(new[] { 1, 1 }, Shown());
                    Assert.Equal(1, GameManager.data.TowerMoves);
                    Assert.Equal(1, Saved().TowerMoves);
                }
            });
        }

        /// <summary>
        /// An egg bursting beside a wall pushes what is near it but leaves the wall's tag, so the
        /// next egg still passes through the wall.
        /// </summary>
        [Fact]
        public void AnEggBurstingBesideAWallLeavesItAWall()
        {
            World world = new World(new Vector2(0, 3));
            Fixture wall = FixtureFactory.AttachRectangle(1.2f, 5.7f, 1, Vector2.Zero, BodyFactory.CreateBody(world, new Vector2(0.6f, 3.6f)));
            wall.UserData = "Wall";
            Fixture brick = FixtureFactory.AttachRectangle(0.5f, 0.3f, 1, Vector2.Zero, BodyFactory.CreateBody(world, new Vector2(2.5f, 4.5f)));
            Egg first = new Egg(world, new Vector2(250, 400), Vector2.Zero), next = new Egg(world, new Vector2(250, 100), Vector2.Zero);

            Assert.True(first.OnCollision(brick, brick, null));
            Assert.IsType<float>(brick.UserData);
            Assert.Equal("Wall", wall.UserData);
            Assert.False(next.OnCollision(wall, brick, null));
        }

        [Fact]
        public void StairwayToHeavenScoresOnlyTheAngelThatReachesTheTop()
        {
            FullVersion(() =>
            {
                Screen jacob = Open(3, "Jacobs");
                List<Character> angels = Get<List<Character>>(jacob, "angels");
                List<Planet> planets = Get<PlanetManager>(jacob, "planets").planets;
                Character[] played = angels.ToArray();
                AngelPilot pilot = new AngelPilot();

                for (int i = 0; i < 3; i++)
                {
                    // The first is flown to the top right; the second walks into the planets; the
                    // third walks off the start platform.
                    pilot.Dodge = i == 0;
                    float lowest = 0;
                    for (int frame = 0; frame < 60 * 45 && angels.Contains(played[i]); frame++)
                    {
                        fixture.Hold(i == 2 ? new[] { Keys.Left } : pilot.Decide(played[i], planets));
                        fixture.Step();
                        lowest = Math.Max(lowest, Get<Fixture>(played[i], "angelFixture").Body.Position.Y);
                    }
                    Assert.DoesNotContain(played[i], angels);
                    Assert.Equal(i == 0, played[i].ascend);
                    Assert.Equal(i != 0, played[i].hitByPlanet); // set by a planet's touch, or by the fall
                    Assert.Equal(i == 2, lowest > 7);
                }

                Assert.Equal("Stars3", Active.myName);
                Assert.Equal(new[] { 1, 1 }, Shown());
                Assert.Equal(1, GameManager.data.JacobsScore);
                Assert.Equal(1, Saved().JacobsScore);
            });
        }

        /// <summary>
        /// Keys for the controlled angel, from its place and the planets': along the platforms and
        /// up the three ladders to the top right, jumping the planets that roll at it and waiting
        /// below a ladder while planets are about to fall past it.
        /// </summary>
        private class AngelPilot
        {
            public bool Dodge;
            private bool upHeld;
            private Keys[] air = new Keys[0];

            public Keys[] Decide(Character angel, List<Planet> planets)
            {
                Body body = Get<Fixture>(angel, "angelFixture").Body;
                List<Vector2[]> rolling = new List<Vector2[]>();
                foreach (Planet planet in planets)
                    if (planet.Active)
                        rolling.Add(new[] { planet.Position * 100, Get<Fixture>(planet, "planet").Body.LinearVelocity * 100 });
                // The game leaves grounded set after a hop off a ladder, so a rising or falling angel
                // counts as in the air; one held against a wall there by its own push lets go.
                bool standing = Get<bool>(angel, "grounded") && Math.Abs(body.LinearVelocity.Y) < 0.2f;
                Keys[] keys = !standing && Math.Abs(body.LinearVelocity.X) < 0.01f && air.Length > 0 ? new Keys[0]
                    : Choose(body.Position * 100, Get<bool>(angel, "onLadder"), standing, rolling);
                upHeld = Array.IndexOf(keys, Keys.Up) >= 0;
                return keys;
            }

            private Keys[] Choose(Vector2 at, bool onLadder, bool standing, List<Vector2[]> planets)
            {
                if (onLadder)
                {
                    // Climb to the top, then hop off onto the platform beside it.
                    air = new Keys[0];
                    if (at.Y > (at.X > 900 ? 343 : at.Y > 380 ? 453 : 233))
                        return new[] { Keys.Up };
                    return new[] { at.X > 900 ? Keys.Left : Keys.Right };
                }
                if (!standing)
                    return air;
                air = new Keys[0];
                float goal;
                bool climb = false;
                if (at.Y > 480 && at.X > 860) // the start platform: jump the gap to the left
                    return at.X < 887 ? Leap(Keys.Left) : new[] { Keys.Left };
                else if (at.Y > 470) // bottom platform, ladder 1
                {
                    climb = Clear(planets, p => On(p, 6) && p[0].X < 800 && p[1].X < 0 || p[0].X < 380 && p[0].Y > 445);
                    goal = climb ? 289 : 420;
                }
                else if (at.Y > 370) // second platform, ladder 3
                {
                    climb = Clear(planets, p => On(p, 10) && p[1].X > 0 && (797 - p[0].X) / p[1].X < (993 - at.X) / 145 + 0.5f || p[0].X > 780 && p[0].Y > 320 && p[0].Y < 400 || On(p, 6) && p[0].X > 830);
                    goal = climb ? 993 : 820;
                }
                else if (at.Y > 270 && at.X > 850) // the ledge under the top: jump the gap to the left
                {
                    if (!Clear(planets, p => On(p, 10) && p[0].X > 550))
                        return new Keys[0];
                    return at.X < 884 ? Leap(Keys.Left) : new[] { Keys.Left };
                }
                else if (at.Y > 240) // third platform, ladder 2, clear once a dropped planet lies at its left end
                {
                    climb = Clear(planets, p => On(p, 13) && p[0].X < 450 || p[0].X < 330 && p[0].Y > 222 && p[0].Y < 285
                        || On(p, 10) && p[0].X > 262 && p[0].X < 330 || On(p, 10) && p[0].X <= 262 && p[1].X > 12);
                    goal = climb ? 286 : 345;
                }
                else // the top platform: a jump past its middle reaches the goal
                    return at.X > 660 ? Leap(Keys.Right) : Jump(at, planets, true) ?? new[] { Keys.Right };

                Keys[] walk = goal < at.X - 6 ? new[] { Keys.Left } : goal > at.X + 6 ? new[] { Keys.Right }
                    : climb && !upHeld ? new[] { Keys.Up } : new Keys[0];
                return Jump(at, planets, walk.Length > 0) ?? walk;
            }

            /// <summary>
            /// Jumps towards a planet rolling at the angel along its platform, timed by the room
            /// overhead, or walks away from it where that room is too low; null while none comes.
            /// </summary>
            private Keys[] Jump(Vector2 at, List<Vector2[]> planets, bool walking)
            {
                foreach (Vector2[] p in planets)
                {
                    float apart = p[0].X - at.X, closing = -Math.Sign(apart) * p[1].X;
                    if (!Dodge || Math.Abs(p[0].Y - at.Y - 13) > 22 || closing < 15)
                        continue;
                    float room = at.Y - 25 - (at.Y > 470 ? 455 - 30 * (at.X - 309) / 732 : at.Y > 370 ? (at.X < 797 ? 321 + 24 * (at.X - 238) / 559
                        : at.X > 880 && at.X < 983 ? 346 : at.X > 998 ? 350 : 0) : at.Y > 240 ? 237 : 0);
                    if (room < 38)
                        return new[] { apart < 0 ? Keys.Right : Keys.Left };
                    if (!walking && room > 45 && closing > 60)
                    {
                        // Waiting in the open: straight up, with the planet passing under the top of the jump.
                        if ((Math.Abs(apart) - 22) / closing < 0.43f - 22 / closing)
                            return Leap(Keys.None);
                    }
                    else if ((Math.Abs(apart) - 22) / (closing + 145) < (room < 45 ? 0.1f : 0.3f))
                        return Leap(apart < 0 ? Keys.Left : Keys.Right);
                }
                return null;
            }

            /// <summary>
            /// Whether the planet rolls on the numbered platform: 13 the top, 10 the third, 6 the second.
            /// </summary>
            private static bool On(Vector2[] p, int platform)
            {
                return platform == 13 ? p[0].Y < 222 : platform == 10 ? p[0].Y > 285 && p[0].Y < 322 : p[0].Y > 395 && p[0].Y < 435;
            }

            /// <summary>
            /// Jumps, and keeps the direction held until the angel stands again; A is let go at
            /// once, or the landing would jump again.
            /// </summary>
            private Keys[] Leap(Keys direction)
            {
                air = direction == Keys.None ? new Keys[0] : new[] { direction };
                return direction == Keys.None ? new[] { Keys.A } : new[] { direction, Keys.A };
            }

            private static bool Clear(List<Vector2[]> planets, Func<Vector2[], bool> danger)
            {
                return !planets.Exists(p => danger(p));
            }
        }
    }
}
