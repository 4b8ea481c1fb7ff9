/*
 * Hosts the game. It sets up a 1280x720 device with a stencil buffer, adds gamer services and the
 * GameManager component, registers every text style and named screen in GameManager's static
 * collections, and draws a strip of button hints over whatever the screens draw. Screens request a
 * new set of hints through ChangeControls. That set waits in newControls while the shown hints are
 * disengaged, and Update swaps it in only once every shown control reports offScreen. Each frame
 * also checks whether a trial has been bought and, if so, unlocks every story and game in
 * GameManager.data.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace Book_of_Biblets
{
    public class BOBGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        GameManager gameMan;
        GamerServicesComponent gamerServ;

        /// <summary>
        /// One sprite per button kind a SlideInControl can name. Draw picks among them by myButton,
        /// and LoadContent loads all seven before any hint is drawn.
        /// </summary>
        Sprite b = new Sprite("Misc//ButtonBFinished");
        Sprite x = new Sprite("Misc//ButtonXFinished");
        Sprite y = new Sprite("Misc//ButtonYFinished");
        Sprite a = new Sprite("Misc//ButtonAFinished");
        Sprite back = new Sprite("Misc//ButtonBackFinished");
        Sprite dpad = new Sprite("Misc//ButtonDpadFinished");
        Sprite start = new Sprite("Misc//ButtonStartFinished");

        /// <summary>
        /// currentControls are the hints on screen, updated and drawn each frame. newControls holds
        /// the set most recently requested by ChangeControls until the shown ones have slid away.
        /// </summary>
        List<SlideInControl> currentControls = new List<SlideInControl>();
        List<SlideInControl> newControls = new List<SlideInControl>();

        /// <summary>
        /// Static, so screens can read or set it without the game instance. DetectPurchase clears
        /// it once the purchase is seen, so the unlock runs a single time.
        /// </summary>
        public static bool trial = false;

        public BOBGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            graphics.PreferMultiSampling = true;
            // The trivia scrolls mask their light sweep with the stencil buffer.
            graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;

            Content.RootDirectory = "Content";

            // Guide.IsTrialMode, read in DetectPurchase, depends on the gamer services this
            // component keeps running.
            gamerServ = new GamerServicesComponent(this);
            Components.Add(gamerServ);

            gameMan = new GameManager(this, Content, graphics);
            Components.Add(gameMan);
        }

        protected override void Initialize()
        {
            // Text styles are looked up by these keys elsewhere; ThirdChapterScreen measures and
            // draws with "Chapters" and "Trivia".
            GameManager.gameText.Add("MenuText", new Text("Menu"));
            GameManager.gameText.Add("Chapters", new Text("Chapters"));
            GameManager.gameText.Add("Trivia", new Text("Trivia"));

            GameManager.audio.XACTProject("Audio", "BookOfBiblets");

            // These names are the keys that screens pass to SwapScreen and
            // LoadingScreen_BeginLoad. For example, PauseScreen2 swaps to "SecondChaps" and the
            // chapter screens load through "Load" and "LoadGame". Renaming one means changing
            // every caller.
            GameManager.screens.AddScreen("CompanyIntro", new CompanyIntroScreen());
            GameManager.screens.AddScreen("MainMenu", new MainMenuScreen());
            GameManager.screens.AddScreen("FirstChaps", new FirstChapterScreen());
            GameManager.screens.AddScreen("SecondChaps", new SecondChapterScreen());
            GameManager.screens.AddScreen("ThirdChaps", new ThirdChapterScreen());
            GameManager.screens.AddScreen("Options", new OptionsScreen());
            GameManager.screens.AddScreen("Other Games", new ExtrasScreen());

            GameManager.screens.AddScreen("Load", new BOBLoadingScreen());
            GameManager.screens.AddScreen("LoadGame", new BOBLoadingScreen2());

            GameManager.screens.AddScreen("Credits", new CreditsScreen());

            GameManager.screens.AddScreen("CAFSInstruct", new CaFSInstructions());
            GameManager.screens.AddScreen("AtOInstruct", new AtOInstructions());
            GameManager.screens.AddScreen("PbPInstruct", new PbPInstructions());
            GameManager.screens.AddScreen("TSiFInstruct", new TSiFInstructions());
            GameManager.screens.AddScreen("TOOWInstruct", new TOOWInstructions());
            GameManager.screens.AddScreen("JLInstruct", new JLInstructions());
            GameManager.screens.AddScreen("EsauInstruct", new EsauInstructions());

            GameManager.screens.AddScreen("Pause1", new PauseScreen1());
            GameManager.screens.AddScreen("Pause2", new PauseScreen2());
            GameManager.screens.AddScreen("Pause3", new PauseScreen3());

            GameManager.screens.AddScreen("Stars1", new StarScreen1());
            GameManager.screens.AddScreen("Stars2", new StarScreen2());
            GameManager.screens.AddScreen("Stars3", new StarScreen3());

            GameManager.screens.AddScreen("Trial", new Trial());

            // Game.Initialize initializes the added components and then calls LoadContent, so
            // everything registered above exists before GameManager initializes.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
       
            b.LoadContent(GameManager.content);
            x.LoadContent(GameManager.content);
            y.LoadContent(GameManager.content);
            a.LoadContent(GameManager.content);
            back.LoadContent(GameManager.content);
            dpad.LoadContent(GameManager.content);
            start.LoadContent(GameManager.content);
        }

        protected override void Update(GameTime gameTime)
        {
            // The swap takes a fresh copy, so a later ChangeControls clearing newControls does not
            // empty the shown list. With no controls shown, ControlsReady is true and any pending
            // set is copied in on the next update.
            if (ControlsReady())
            {
                currentControls = new List<SlideInControl>(newControls);
            }
            for (int i = 0; i < currentControls.Count; i++)
            {
                currentControls[i].Update(gameTime);
            }

            // Components, including GameManager and its screens, update after the hints have
            // moved.
            base.Update(gameTime);


            DetectPurchase();
        }
        public void DetectPurchase()
        {
            // Runs on the first frame where the game was flagged as a trial but the platform no
            // longer reports trial mode. If no screen is active yet, the flag stays set and the
            // check repeats on later frames.
            if (trial && !Guide.IsTrialMode)
            {
                if (GameManager.screens.activeScreen != null)
                {
                    trial = false;

                    GameManager.data.games1Unlocked = true;
                    GameManager.data.games2Unlocked = true;
                    GameManager.data.games3Unlocked = true;
                    GameManager.data.games4Unlocked = true;
                    GameManager.data.games5Unlocked = true;
                    GameManager.data.games6Unlocked = true;
                    GameManager.data.games7Unlocked = true;

                    GameManager.data.story1Unlocked = true;
                    GameManager.data.story2Unlocked = true;
                    GameManager.data.story3Unlocked = true;
                    GameManager.data.story4Unlocked = true;
                    GameManager.data.story5Unlocked = true;
                    GameManager.data.story6Unlocked = true;
                    GameManager.data.story7Unlocked = true;
                }
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // Components, and so the screens, draw first. The hints follow in their own batch so
            // they sit on top.
            base.Draw(gameTime);
 
            GameManager.spriteBatch.Begin();

            for (int i = 0; i < currentControls.Count; i++)
            {
                // Each control matches at most one branch; a control whose button matches none of
                // the seven sprites is not drawn.
                if (currentControls[i].myButton == SlideInControl.ButtonType.a)
                    currentControls[i].Draw(GameManager.spriteBatch, a);
                if (currentControls[i].myButton == SlideInControl.ButtonType.x)
                    currentControls[i].Draw(GameManager.spriteBatch, x);
                if (currentControls[i].myButton == SlideInControl.ButtonType.b)
                    currentControls[i].Draw(GameManager.spriteBatch, b);
                if (currentControls[i].myButton == SlideInControl.ButtonType.y)
                    currentControls[i].Draw(GameManager.spriteBatch, y);
                if (currentControls[i].myButton == SlideInControl.ButtonType.back)
                    currentControls[i].Draw(GameManager.spriteBatch, back);
                if (currentControls[i].myButton == SlideInControl.ButtonType.dpad)
                    currentControls[i].Draw(GameManager.spriteBatch, dpad);
                if (currentControls[i].myButton == SlideInControl.ButtonType.start)
                    currentControls[i].Draw(GameManager.spriteBatch, start);
            }

            GameManager.spriteBatch.End();
        }

        /// <summary>
        /// Clears holdBack on every shown control. Controls still pending in newControls are
        /// untouched.
        /// </summary>
        public void HoldBack()
        {
            for (int i = 0; i < currentControls.Count; i++)
            {
                currentControls[i].holdBack = false;
            }
        }
        /// <summary>
        /// Throws if index is not a valid index into currentControls.
        /// </summary>
        public void HoldBack(int index)
        {
            // Clearing all first leaves only the indexed control held.
            for (int i = 0; i < currentControls.Count; i++)
            {
                currentControls[i].holdBack = false;
            }
            currentControls[index].holdBack = true;
        }
        /// <summary>
        /// Requests a new hint set; inside, newControls is the argument and this.newControls is the
        /// pending list. If the request matches the shown set button for button and text for text,
        /// nothing changes, so screens can call this on every swap without restarting the slide.
        /// Otherwise the request replaces any earlier pending set and every shown control is
        /// disengaged. Update then brings the new set in once all of them are offScreen.
        /// </summary>
        public void ChangeControls(params SlideInControl[] newControls)
        {
            // Are the total sizes the same? If so, check to see each control matches
            if (newControls.Count() == currentControls.Count)
            {
                // Starting false for an empty request means it never counts as unchanged. For
                // example, calling with no controls while none are shown still clears the pending
                // list.
                bool allSame = newControls.Length > 0;
                for (int i = 0; i < newControls.Count(); i++)
                {
                    if (newControls[i].myButton != currentControls[i].myButton ||
                        newControls[i].myString != currentControls[i].myString)
                    {
                        allSame = false;
                        break;
                    }
                }
                // If every control is the same, no need to reinitialize controls
                if (allSame)
                    return;
            }
            // Clear the current added controls
            this.newControls.Clear();

            for (int i = 0; i < newControls.Length; i++)
            {
                this.newControls.Add(newControls[i]);
            }

            for (int i = 0; i < currentControls.Count; i++)
            {
                currentControls[i].engaged = false;
            }
        }

        /// <summary>
        /// True for an empty list, so a first request is swapped in without waiting.
        /// </summary>
        private bool ControlsReady()
        {
            for (int i = 0; i < currentControls.Count; i++)
            {
                // Checks if a control is still on screen, if it is, return false and these wont change
                if (!currentControls[i].offScreen)
                    return false;
            }

            // They're ready to go!
            return true;
        }
    }
}
