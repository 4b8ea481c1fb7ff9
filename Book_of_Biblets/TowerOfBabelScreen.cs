/*
 * Plays a click-through narrated scene over moving scenery. Update advances every storyboard,
 * scrolls the rivers and clouds, and then calls HandleInput. HandleInput checks whether the shared
 * timeline has reached the current phase's peak. There it plays that panel's narration clip and
 * freezes all storyboards. An A press while frozen moves currPhase on, reseeks every storyboard
 * with SetAllAnimations and resumes them with StartAllAnimation. After the last panel, a press
 * unlocks data flags, saves and swaps screens. Draw paints paperBack unclipped, then draws
 * everything else inside a scissor rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNALibrary;

using Color = Microsoft.Xna.Framework.Color;


namespace Book_of_Biblets
{
	/// <summary>
	/// Narrated scene that shows eight text panels in turn over scrolling scenery. Every storyboard
	/// runs on one shared timeline, and each button press resumes that timeline from the current
	/// panel's peak, from which it plays on to the next panel's.
	/// </summary>
	public class TowerOfBabelScreen : Screen
	{
		/// <summary>
		/// Each text phase names the panel the timeline is running toward or holding at; end
		/// follows the eighth panel and has no peak of its own.
		/// </summary>
		public enum Phases
		{
			text1,
			text2,
			text3,
			text4,
			text5,
			text6,
			text7,
			text8,
			end
		};

		/// <summary>
		/// HandleInput compares this with the timeline to decide which peak to wait for and which
		/// branch an A press takes.
		/// </summary>
		public Phases currPhase = Phases.text1;
		/// <summary>
		/// True while the timeline is frozen at a peak. It also keeps the narration from replaying,
		/// because a peak check keeps matching on every frame while the timeline is stopped.
		/// </summary>
		bool waitForResponse = false;

		public Sprite background = new Sprite("TowerOfBabel//background with shadows");
		public Sprite paperBack = new Sprite("PaperBack");
		public Sprite clouds = new Sprite("TowerOfBabel//clouds for animation");
		/// <summary>
		/// Uses the same asset as clouds but scrolls the other way and is drawn at half opacity.
		/// </summary>
		public Sprite reverseClouds = new Sprite("TowerOfBabel//clouds for animation");

		/// <summary>
		/// The two camels sit 15 px apart vertically, and Update gives both the single camelsFadeIn
		/// value.
		/// </summary>
		public DrinkingCamel camel1 = new DrinkingCamel(new Vector2(210, 550));
		public DrinkingCamel camel2 = new DrinkingCamel(new Vector2(210, 565));

		public Sprite riverBottom = new Sprite("TowerOfBabel//bottom river");
		public Sprite riverTop = new Sprite("TowerOfBabel//top river");

		public Sprite biblets = new Sprite("TowerOfBabel//Biblets jumping", 1, 3, 300, 250, 3, 7);
		
		/// <summary>
		/// Each panel's asset shares its numeric name with the narration sound played at its peak;
		/// for example, text1 loads "TowerOfBabel//90" and pairs with sound "90".
		/// </summary>
		public Sprite text1 = new Sprite("TowerOfBabel//90");
		public Sprite text2 = new Sprite("TowerOfBabel//91");
		public Sprite text3 = new Sprite("TowerOfBabel//92");
		public Sprite text4 = new Sprite("TowerOfBabel//93");
		public Sprite text5 = new Sprite("TowerOfBabel//94");
		public Sprite text6 = new Sprite("TowerOfBabel//95");
		public Sprite text7 = new Sprite("TowerOfBabel//96");
		public Sprite text8 = new Sprite("TowerOfBabel//97");


		/// <summary>
		/// Each text storyboard fades its panel in over 1.5 s, out over 1.5 s, then leaves a 0.5 s
		/// gap. Peaks fall at 1.5, 5, 8.5, 12, 15.5, 19, 22.5 and 26 s, 3.5 s apart, and
		/// HandleInput freezes at exactly those times.
		/// </summary>
		public SpriteStoryBoard text1Animation;
		public SpriteStoryBoard text2Animation;
		public SpriteStoryBoard text3Animation;
		public SpriteStoryBoard text4Animation;
		public SpriteStoryBoard text5Animation;
		public SpriteStoryBoard text6Animation;
		public SpriteStoryBoard text7Animation;
		public SpriteStoryBoard text8Animation;


		/// <summary>
		/// Keeps the biblets hidden until 7 s, fades them in by 8.5 s (the text3 peak), holds them
		/// until 21 s and fades them out by 22.5 s.
		/// </summary>
		public SpriteStoryBoard bibletsScattered;
		/// <summary>
		/// Holds the camels at 0 until 3.5 s and ramps them to 1 by 5 s, the same window in which
		/// text2 fades in.
		/// </summary>
		public StoryBoard camelsFadeIn;

		/// <summary>
		/// Fires Talk at 18 s, between the text5 and text6 peaks, and Stop at 22.5 s, the text7
		/// peak.
		/// </summary>
		public EventStoryBoard bibletsChatter;

		DepthStencilState stencilAlways = new DepthStencilState();
		DepthStencilState stencilKeepIfZero = new DepthStencilState();

		AlphaTestEffect alphaFX;
		RasterizerState scissorState;

		/// <summary>
		/// Builds every storyboard and starts it at time zero, so the first Updates run toward
		/// text1's 1.5 s peak. The screen starts Hidden, and HandleInput ignores everything until
		/// it is Active.
		/// </summary>
		public TowerOfBabelScreen()
		{
			currentScreenState = ScreenState.Hidden;

			clouds.Position = new Vector2(640, 200);
			reverseClouds.Position = new Vector2(640, 200);

			bibletsChatter = new EventStoryBoard();

			bibletsChatter.AddEventKey(System.TimeSpan.FromSeconds(18), new StoryBoardHandler(Talk));
			bibletsChatter.AddEventKey(System.TimeSpan.FromSeconds(22.5f), new StoryBoardHandler(Stop));
			bibletsChatter.Start();

			riverTop.Position = new Vector2(175, 480);
			riverBottom.Position = new Vector2(175, 480);

			camelsFadeIn = new StoryBoard();
			camelsFadeIn.ConnectValue("Camels", camel1.opacity);
			camelsFadeIn.AddFloatKey(System.TimeSpan.Zero, "Camels", 0.0f);
			// A second key holding 0 at 3.5 s delays the ramp, so the opacity stays 0 and doesn't
			// climb from time zero; the text storyboards use the same pattern.
			camelsFadeIn.AddFloatKey(System.TimeSpan.FromSeconds(3.5f), "Camels", 0.0f);
			camelsFadeIn.AddFloatKey(System.TimeSpan.FromSeconds(5), "Camels", 1.0f);
			camelsFadeIn.Start();


			// Text1 has no leading hold: it starts at 0 and peaks at 1.5 s, the first freeze
			// point.
			text1Animation = new SpriteStoryBoard(text1);
			text1Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text1Animation.AddOpacityKey(System.TimeSpan.FromSeconds(1.5), 1f);
			text1Animation.AddOpacityKey(System.TimeSpan.FromSeconds(3), 0f);
			text1Animation.Start();

			text2Animation = new SpriteStoryBoard(text2);
			text2Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text2Animation.AddOpacityKey(System.TimeSpan.FromSeconds(3.5), 0f);
			text2Animation.AddOpacityKey(System.TimeSpan.FromSeconds(5), 1f);
			text2Animation.AddOpacityKey(System.TimeSpan.FromSeconds(6.5), 0f);
			text2Animation.Start();

			text3Animation = new SpriteStoryBoard(text3);
			text3Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text3Animation.AddOpacityKey(System.TimeSpan.FromSeconds(7), 0f);
			text3Animation.AddOpacityKey(System.TimeSpan.FromSeconds(8.5), 1f);
			text3Animation.AddOpacityKey(System.TimeSpan.FromSeconds(10), 0f);
			text3Animation.Start();

			text4Animation = new SpriteStoryBoard(text4);
			text4Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text4Animation.AddOpacityKey(System.TimeSpan.FromSeconds(10.5), 0f);
			text4Animation.AddOpacityKey(System.TimeSpan.FromSeconds(12), 1f);
			text4Animation.AddOpacityKey(System.TimeSpan.FromSeconds(13.5), 0f);
			text4Animation.Start();

			text5Animation = new SpriteStoryBoard(text5);
			text5Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text5Animation.AddOpacityKey(System.TimeSpan.FromSeconds(14), 0f);
			text5Animation.AddOpacityKey(System.TimeSpan.FromSeconds(15.5), 1f);
			text5Animation.AddOpacityKey(System.TimeSpan.FromSeconds(17), 0f);
			text5Animation.Start();

			text6Animation = new SpriteStoryBoard(text6);
			text6Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text6Animation.AddOpacityKey(System.TimeSpan.FromSeconds(17.5), 0f);
			text6Animation.AddOpacityKey(System.TimeSpan.FromSeconds(19), 1f);
			text6Animation.AddOpacityKey(System.TimeSpan.FromSeconds(20.5), 0f);
			text6Animation.Start();

			text7Animation = new SpriteStoryBoard(text7);
			text7Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text7Animation.AddOpacityKey(System.TimeSpan.FromSeconds(21), 0f);
			text7Animation.AddOpacityKey(System.TimeSpan.FromSeconds(22.5), 1f);
			text7Animation.AddOpacityKey(System.TimeSpan.FromSeconds(24), 0f);
			text7Animation.Start();

			text8Animation = new SpriteStoryBoard(text8);
			text8Animation.AddOpacityKey(System.TimeSpan.Zero, 0f);
			text8Animation.AddOpacityKey(System.TimeSpan.FromSeconds(24.5), 0f);
			text8Animation.AddOpacityKey(System.TimeSpan.FromSeconds(26), 1f);
			text8Animation.AddOpacityKey(System.TimeSpan.FromSeconds(27.5), 0f);
			text8Animation.Start();

			
			bibletsScattered = new SpriteStoryBoard(biblets);
			bibletsScattered.AddOpacityKey(System.TimeSpan.Zero, 0f);
			bibletsScattered.AddOpacityKey(System.TimeSpan.FromSeconds(7), 0f);
			bibletsScattered.AddOpacityKey(System.TimeSpan.FromSeconds(8.5), 1f);
			bibletsScattered.AddOpacityKey(System.TimeSpan.FromSeconds(21), 1f);
			bibletsScattered.AddOpacityKey(System.TimeSpan.FromSeconds(22.5), 0f);
			bibletsScattered.Start();
		}


		/// <summary>
		/// Runs when this screen is swapped in. It installs the Continue and Pause prompts.
		/// </summary>
		public override void SwappedHandler()
		{
			((BOBGame)GameManager.game).ChangeControls(
				new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)),
				new SlideInControl(SlideInControl.ButtonType.start, "Pause", new Vector2(0, 600), new Vector2(160, 600)));

			// Coming back from the pause screen leaves the song already playing; any other arrival
			// starts it.
			if (fromScreen.myName != "Pause2")
				GameManager.audio.PlaySong("GlowingShantaHearts");

			base.SwappedHandler();
		}

		public override void Initialize()
		{
			// Enables scissor testing on the device. Draw sets the same state again every frame.
			scissorState = new RasterizerState() { ScissorTestEnable = true };
			GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;

			// The clip region covers x 128 to 1149 and y 72 to 646, that is 128 + 1022 and 72 +
			// 575 minus one.
			GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

			alphaFX = new AlphaTestEffect(GameManager.graphics.GraphicsDevice);

			alphaFX.AlphaFunction = CompareFunction.Equal;
			alphaFX.ReferenceAlpha = 0;

			alphaFX.VertexColorEnabled = true;
			alphaFX.DiffuseColor = Color.White.ToVector3();

			alphaFX.World = Matrix.Identity;
			alphaFX.View = Matrix.Identity;

			Matrix projection = Matrix.CreateOrthographicOffCenter(0, GameManager.graphics.GraphicsDevice.Viewport.Width, GameManager.graphics.GraphicsDevice.Viewport.Height, 0, 0, 1);
			Matrix halfPixelOffset = Matrix.CreateTranslation(-0.5f, -0.5f, 0);
			alphaFX.Projection = halfPixelOffset * projection;

			stencilAlways.StencilEnable = true;
			stencilAlways.StencilFunction = CompareFunction.Always;
			stencilAlways.StencilPass = StencilOperation.Replace;
			stencilAlways.ReferenceStencil = 1;
			stencilAlways.DepthBufferEnable = false;

			stencilKeepIfZero.StencilEnable = true;
			stencilKeepIfZero.StencilFunction = CompareFunction.Equal;
			stencilKeepIfZero.StencilPass = StencilOperation.Keep;
			stencilKeepIfZero.ReferenceStencil = 0;
			stencilKeepIfZero.DepthBufferEnable = false;

			base.Initialize();
		}

		/// <summary>
		/// Every sprite field, both camels included, loads from the screen's content manager here.
		/// </summary>
		public override void LoadContent()
		{
			background.LoadContent(content);
			paperBack.LoadContent(content);

			clouds.LoadContent(content);
			reverseClouds.LoadContent(content);
			biblets.LoadContent(content);

			camel1.LoadContent(content);
			camel2.LoadContent(content);

			riverTop.LoadContent(content);
			riverBottom.LoadContent(content);

			text1.LoadContent(content);
			text2.LoadContent(content);
			text3.LoadContent(content);
			text4.LoadContent(content);
			text5.LoadContent(content);
			text6.LoadContent(content);
			text7.LoadContent(content);
			text8.LoadContent(content);

			base.LoadContent();
		}

		/// <summary>
		/// Runs after Update has moved the storyboards. It first handles a pending A press and then
		/// checks the current phase's peak.
		/// </summary>
		public override void HandleInput()
		{
			// Input counts only while Active, so no phase advances during a screen transition.
			if (currentScreenState != ScreenState.Active)
				return;

			// Pausing returns at once, so an A press in the same frame is ignored.
			if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
			{
				GameManager.screens.SwapScreen(myName, "Pause2");
				return;
			}


			((BOBGame)GameManager.game).HoldBack();

			if (!waitForResponse)
				((BOBGame)GameManager.game).HoldBack(0);

			// Each branch returns after one advance, so a single press moves only one phase.
			// Example: A at text3 seeks to 8.5 s and sets text4; text3 then fades out by 10 s, and
			// text4 fades in from 10.5 s until the text4 check freezes at 12 s.
			if (waitForResponse)
			{
				if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
				{
					// Each press sets the shared timeline to the peak time of the panel just shown and
					// restarts every storyboard. It then stops the current narration clip.
					if (currPhase == Phases.text1)
					{
						waitForResponse = false;
						currPhase = Phases.text2;
						SetAllAnimations(System.TimeSpan.FromSeconds(1.5));
						StartAllAnimation();
						GameManager.audio.StopSound("90", true);
						return;
					}

					if (currPhase == Phases.text2)
					{
						waitForResponse = false;
						currPhase = Phases.text3;
						SetAllAnimations(System.TimeSpan.FromSeconds(5));
						StartAllAnimation();
						GameManager.audio.StopSound("91", true);
						return;
					}
					if (currPhase == Phases.text3)
					{
						waitForResponse = false;
						currPhase = Phases.text4;
						SetAllAnimations(System.TimeSpan.FromSeconds(8.5));
						StartAllAnimation();
						GameManager.audio.StopSound("92", true);
						return;
					}
					if (currPhase == Phases.text4)
					{
						waitForResponse = false;
						currPhase = Phases.text5;
						SetAllAnimations(System.TimeSpan.FromSeconds(12));
						StartAllAnimation();
						GameManager.audio.StopSound("93", true);
						return;
					}
					if (currPhase == Phases.text5)
					{
						waitForResponse = false;
						currPhase = Phases.text6;
						SetAllAnimations(System.TimeSpan.FromSeconds(15.5));
						StartAllAnimation();
						GameManager.audio.StopSound("94", true);
						return;
					}
					if (currPhase == Phases.text6)
					{
						waitForResponse = false;
						currPhase = Phases.text7;
						SetAllAnimations(System.TimeSpan.FromSeconds(19));
						StartAllAnimation();
						GameManager.audio.StopSound("95", true);
						return;
					}
					if (currPhase == Phases.text7)
					{
						waitForResponse = false;
						currPhase = Phases.text8;
						SetAllAnimations(System.TimeSpan.FromSeconds(22.5));
						StartAllAnimation();
						GameManager.audio.StopSound("96", true);
						return;
					}
					if (currPhase == Phases.text8)
					{
						waitForResponse = false;
						currPhase = Phases.end;
						SetAllAnimations(System.TimeSpan.FromSeconds(26));
						StartAllAnimation();
						GameManager.audio.StopSound("97", true);
						return;
					}

					// Reached on the press after text8, because the end check below sets
					// waitForResponse on the next frame. Song and sounds stop before the swap, and
					// then Theme starts.
					if (currPhase == Phases.end)
					{
						GameManager.audio.StopSong(true);
						GameManager.audio.StopAllSounds(true);
						GameManager.screens.SwapScreen("TowerOfBabel", "SecondChaps", "SecondChaps");
						GameManager.audio.PlaySong("Theme");

						// The flags are set in memory first. They are written only when a storage
						// device is selected and the player is signed in; otherwise no save is
						// made.
						GameManager.data.games4Unlocked = true;
						GameManager.data.story5Unlocked = true;

						//save recommended
						if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
							GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
					}
				}
			}

			// The phase checks read text1Animation's time as the clock for the whole scene, which
			// holds because SetAllAnimations and StartAllAnimation treat every storyboard alike.
			// Once the peak is reached, the narration plays if enabled and everything freezes at
			// or just past the peak.
			if (currPhase == Phases.text1 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(1.5))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.PlaySound("90");
				}
				waitForResponse = true;
				StopAllAnimation();
			}

			// From text2 on, each check also stops the previous panel's clip before playing its
			// own, so two narration clips don't overlap.
			if (currPhase == Phases.text2 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(5))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.StopSound("90", true);
					GameManager.audio.PlaySound("91");
				}
				waitForResponse = true;
				StopAllAnimation();
			}

			if (currPhase == Phases.text3 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(8.5))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.StopSound("91", true);
					GameManager.audio.PlaySound("92");
				}
				waitForResponse = true;
				StopAllAnimation();
			}

			if (currPhase == Phases.text4 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(12))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.StopSound("92", true);
					GameManager.audio.PlaySound("93");
				}
				waitForResponse = true;
				StopAllAnimation();
			}

			if (currPhase == Phases.text5 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(15.5))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.StopSound("93", true);
					GameManager.audio.PlaySound("94");
				}
				waitForResponse = true;
				StopAllAnimation();
			}
			if (currPhase == Phases.text6 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(19))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.StopSound("94", true);
					GameManager.audio.PlaySound("95");
				}
				waitForResponse = true;
				StopAllAnimation();
			}
			if (currPhase == Phases.text7 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(22.5))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.StopSound("95", true);
					GameManager.audio.PlaySound("96");
				}
				waitForResponse = true;
				StopAllAnimation();
			}
			if (currPhase == Phases.text8 && text1Animation.positionInTime >= System.TimeSpan.FromSeconds(26))
			{
				if (GameManager.data.narration && !waitForResponse)
				{
					GameManager.audio.StopSound("96", true);
					GameManager.audio.PlaySound("97");
				}
				waitForResponse = true;
				StopAllAnimation();
			}

			// End has no peak to reach, so waiting starts at once and the next A press finishes
			// the scene.
			if (currPhase == Phases.end)
			{
				waitForResponse = true;
			}


			base.HandleInput();
		}



		/// <summary>
		/// Scenery and storyboards update first and HandleInput runs last, so the peak checks see
		/// this frame's timeline position.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			camel1.Update(gameTime);
			camel2.Update(gameTime);

			// Both camels take the same fade value, so they appear together.
			camel1.opacity = (float)camelsFadeIn.UpdateValue("Camels");
			camel2.opacity = (float)camelsFadeIn.UpdateValue("Camels");

			// Moves by a fixed 0.5 px per call, not scaled by elapsed time. If Height were 100,
			// riverTop would reset once Y fell below 380, after 200 calls; Draw's second copy one
			// height lower hides the seam.
			riverTop.Position -= new Vector2(0, 0.5f);
			if (riverTop.Position.Y < 480 - riverTop.Height)
			{
				riverTop.Position = new Vector2(175, 480);
			}
			// The bottom layer moves at half the top layer's speed.
			riverBottom.Position -= new Vector2(0, 0.25f);
			if (riverBottom.Position.Y < 480 - riverBottom.Height)
			{
				riverBottom.Position = new Vector2(175, 480);
			}


			// Every storyboard gets the same gameTime, so a running timeline stays in step across
			// all of them.
			text1Animation.Update(gameTime);
			text2Animation.Update(gameTime);
			text3Animation.Update(gameTime);
			text4Animation.Update(gameTime);
			text5Animation.Update(gameTime);
			text6Animation.Update(gameTime);
			text7Animation.Update(gameTime);
			text8Animation.Update(gameTime);

			bibletsScattered.Update(gameTime);

			camelsFadeIn.Update(gameTime);

			bibletsChatter.Update(gameTime);

			// From 15 s on, the jumping animation is held on frame 0, and past the chatter window
			// the chatter is cut. This check runs every frame while the timeline is past that point.
			if (bibletsScattered.positionInTime >= System.TimeSpan.FromSeconds(15))
			{
				biblets.CurrFrame = 0;
				biblets.FPS = 0;
				if (bibletsScattered.positionInTime >= System.TimeSpan.FromSeconds(22.5))
					GameManager.audio.StopSound("Bablet Biblets", true);
			}

			// Moves right at 10 px/s and resets to 640 once X passes 1662 (1912 - 250). That span
			// is 1022 px, about 102 s per loop.
			clouds.Position += new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 10, 0);
			if (clouds.Position.X > 1912 - 250) clouds.Position = new Vector2(640, 200);

			// Moves left at the same rate and resets once X drops below -382; that is also 1022 px
			// from 640, so both layers loop together.
			reverseClouds.Position -= new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 10, 0);
			if (reverseClouds.Position.X < -632 + 250) reverseClouds.Position = new Vector2(640, 200);

			// The biblet sprite keeps updating even while the storyboards are frozen.
			biblets.Update(gameTime);

			HandleInput();

			base.Update(gameTime);
		}


		/// <summary>
		/// Seeks every storyboard, camels and chatter included, to one time. The peak checks read
		/// only text1Animation, so a storyboard left out here would drift away from the panels.
		/// </summary>
		public void SetAllAnimations(System.TimeSpan time)
		{
			text1Animation.positionInTime = time;
			text2Animation.positionInTime = time;
			text3Animation.positionInTime = time;
			text4Animation.positionInTime = time;
			text5Animation.positionInTime = time;
			text6Animation.positionInTime = time;
			text7Animation.positionInTime = time;
			text8Animation.positionInTime = time;

			bibletsScattered.positionInTime = time;

			camelsFadeIn.positionInTime = time;

			bibletsChatter.PositionInTime = time;
		}


		/// <summary>
		/// Called right after SetAllAnimations so that all storyboards resume from the same seeked
		/// time.
		/// </summary>
		public void StartAllAnimation()
		{
			text1Animation.Start();
			text2Animation.Start();
			text3Animation.Start();
			text4Animation.Start();
			text5Animation.Start();
			text6Animation.Start();
			text7Animation.Start();
			text8Animation.Start();

			bibletsScattered.Start();

			camelsFadeIn.Start();

			bibletsChatter.Start();
		}


		/// <summary>
		/// Freezes only the storyboards. The rivers, clouds, camels and biblet sprite keep
		/// animating in Update while the scene waits for input.
		/// </summary>
		public void StopAllAnimation()
		{
			text1Animation.Stop();
			text2Animation.Stop();
			text3Animation.Stop();
			text4Animation.Stop();
			text5Animation.Stop();
			text6Animation.Stop();
			text7Animation.Stop();
			text8Animation.Stop();

			bibletsScattered.Stop();

			camelsFadeIn.Stop();

			bibletsChatter.Stop();
		}



		/// <summary>
		/// Issues two sprite batches: an unclipped backdrop, then the clipped scene in painter's
		/// order.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
		{
			// Rebuilds and reapplies the scissor state and rectangle every frame, with the same
			// values as Initialize.
			scissorState = new RasterizerState() { ScissorTestEnable = true };
			GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;

			GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

			// No rasterizer state is passed here, so the batch uses the default one without
			// scissor testing, and paperBack fills the whole screen.
			spriteBatch.Begin(SpriteSortMode.Immediate, null , null, null, null, null);

			paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);

			spriteBatch.End();


			// Passing scissorState clips the rest to the scissor rectangle. Immediate sorting
			// draws in call order, so later calls cover earlier ones.
			spriteBatch.Begin
			(
					SpriteSortMode.Immediate,
					null,
					null,
					null,
					scissorState,
					null
			);

			// The rivers are drawn before the background, which covers them wherever it is opaque.
			// Each river draws a second copy one height below so the scroll loops without a gap.
			riverBottom.Draw(spriteBatch, Color.White);
			riverBottom.Draw(spriteBatch, riverBottom.Position + new Vector2(0, riverBottom.Height), Color.White);

			riverTop.Draw(spriteBatch, Color.White);
			riverTop.Draw(spriteBatch, riverTop.Position + new Vector2(0, riverTop.Height), Color.White);

			background.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White);

			camel1.Draw(spriteBatch);
			camel2.Draw(spriteBatch);

			biblets.Draw(spriteBatch, new Vector2(867, 477), Color.White);

			// One cloud width. Each layer's extra copy trails behind its direction of motion: left
			// of clouds and right of reverseClouds.
			Vector2 offsetAmount = new Vector2(clouds.Width, 0);

			clouds.Draw(spriteBatch, clouds.Position, Color.White);
			clouds.Draw(spriteBatch, clouds.Position - offsetAmount, Color.White);

			// Multiplying by 0.5f halves every channel of Color.White, alpha included, so this
			// layer is drawn at half strength.
			reverseClouds.Draw(spriteBatch, reverseClouds.Position, Color.White * 0.5f);
			reverseClouds.Draw(spriteBatch, reverseClouds.Position + offsetAmount, Color.White * 0.5f);

			// All eight panels are drawn at the same spot every frame; their storyboards' opacity
			// keys decide which one shows.
			Vector2 textPosition = new Vector2(425, 230);
			text1.Draw(spriteBatch, textPosition, Color.White);
			text2.Draw(spriteBatch, textPosition, Color.White);
			text3.Draw(spriteBatch, textPosition, Color.White);
			text4.Draw(spriteBatch, textPosition, Color.White);
			text5.Draw(spriteBatch, textPosition, Color.White);
			text6.Draw(spriteBatch, textPosition, Color.White);
			text7.Draw(spriteBatch, textPosition, Color.White);
			text8.Draw(spriteBatch, textPosition, Color.White);

			spriteBatch.End();

			base.Draw(spriteBatch, primBatch);
		}

		/// <summary>
		/// Handler fired by bibletsChatter at 18 s on the shared timeline.
		/// </summary>
		public void Talk(object sender, System.EventArgs e)
		{
			GameManager.audio.PlaySound("Bablet Biblets");
		}

		/// <summary>
		/// Handler fired at 22.5 s. Update also stops the same sound on every frame past 22.5 s.
		/// </summary>
		public void Stop(object sender, System.EventArgs e)
		{
			GameManager.audio.StopSound("Bablet Biblets", true);
		}
	}

}
