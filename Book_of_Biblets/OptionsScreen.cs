/*
 * Runs the options page for music, sound and narration. The constructor builds three menu entries
 * with a parallel list of pictures and sets each label from the saved flags. A flips the selected
 * flag and applies it to the audio at once, while B saves the data and starts leaving. Leaving is
 * a per-frame sequence in Update: the text fades out, a page turn starts once the text is
 * invisible, and the swap happens when the scene reports the turn finished. Draw renders the scene
 * and the fading text and picture through one camera view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;
using Book_of_Biblets;

namespace Book_of_Biblets
{
    public class OptionsScreen : MenuScreen
    {
        /// <summary>
        /// Page scene drawn behind the menu; its turn animation decides when the screen change
        /// happens.
        /// </summary>
        public PlayGameScene scene = new PlayGameScene();

        /// <summary>
        /// These start an exit forward or back; while either is set, the text fades out and A and B
        /// are ignored.
        /// </summary>
        public bool swapping = false;
        public bool swappingBack = false;

        /// <summary>
        /// These make each page turn start only once and tell SwapToScreen that a turn is in
        /// progress.
        /// </summary>
        public bool pageTurning = false;
        public bool turningBack = false;

        /// <summary>
        /// Opacity of the text and picture, from 0 to 1; it starts at 0, so the page fades in.
        /// </summary>
        public float textAlpha;

        public bool zooming = false;
        /// <summary>
        /// Camera whose view transforms both the scene and the sprite batch, so zooming it moves
        /// the text and picture together.
        /// </summary>
        public Camera2D picZoom = new Camera2D(new Vector2(640, 360), 1.0f, 0);
        public string swapTo = "";

        /// <summary>
        /// Indexed by selectedEntry, so this list must match menuEntries in length and order.
        /// </summary>
        public List<Sprite> pics = new List<Sprite>();

        public OptionsScreen()
        {            
            currentScreenState = ScreenState.TransitionOn;
            transitionOnTime = TimeSpan.FromSeconds(0.333);
            transitionOffTime = TimeSpan.FromSeconds(0.333);

            // A new screen starts on the second entry; Reset starts on the first.
            selectedEntry = 1;

            menuEntries = new List<MenuEntry>();           
            menuEntries.Add(new MenuEntry(0, "Music: On"));
            menuEntries.Add(new MenuEntry(0, "Sound: On"));
            menuEntries.Add(new MenuEntry(1, "Narration: On"));

            pics.Add(new Sprite("Options//music notes"));
            pics.Add(new Sprite("Options//sound fx"));
            pics.Add(new Sprite("Options//mic"));           
            
            // Both handlers swap to swapTo, so it must hold a screen name before a zoom or turn
            // completes.
            picZoom.zoomCompleted += new cam2DZoomCompleted(picZoom_zoomCompleted);
            scene.pageTurned += new PageTurnedHandler(scene_pageTurned);

            // The labels are written again from the saved data, overriding the defaults above.
            if (GameManager.data.music)
                menuEntries[0].EntryText = "Music: On";
            else
                menuEntries[0].EntryText = "Music: Off";

            if (GameManager.data.sound)
                menuEntries[1].EntryText = "Sound: On";
            else
                menuEntries[1].EntryText = "Sound: Off";

            if (GameManager.data.narration)
                menuEntries[2].EntryText = "Narration: On";
            else
                menuEntries[2].EntryText = "Narration: Off";            
        }

        void scene_pageTurned(object sender, bool goBack)
        {
            if (goBack)
                GameManager.screens.SwapScreen(myName, "MainMenu");
            else
                GameManager.screens.SwapScreen(myName, swapTo);
        }

        void picZoom_zoomCompleted(object sender, float zoomLevel)
        {            
            GameManager.screens.SwapReplace(myName, swapTo);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            for (int i = 0; i < pics.Count; i++)
                pics[i].LoadContent(GameManager.content);

            scene.LoadContent();

            base.LoadContent();
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            // The fade-outs and the zoom guard this, so a second press mid-transition is
            // ignored.
            if ((GameManager.input.KeyPressed(Keys.B) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.B)) && !swapping && !swappingBack && !zooming)
            {
                // This starts the exit: FadeOut takes textAlpha down, then TurnBack starts the
                // page turn toward MainMenu.
                swappingBack = true;
                swapTo = "MainMenu";

                // Saving needs both a chosen storage device and a signed-in player; otherwise the
                // change stays only in memory.
                if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                    GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
            }

            if ((GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) && !swapping && !swappingBack && !zooming)
            {
                // Each case flips one saved flag, rewrites its label and, for music and sound,
                // sets the volume to 0 or 1 at once.
                switch(selectedEntry)
                {
                    case 0:
                        {
                            if (GameManager.data.music)
                            {
                                menuEntries[0].EntryText = "Music: Off";
                                GameManager.data.music = false;
                                GameManager.audio.SongVolume(0.0f);
                            }
                            else
                            {
                                menuEntries[0].EntryText = "Music: On";
                                GameManager.data.music = true;
                                GameManager.audio.SongVolume(1.0f);
                            }
                        }
                        break;
                    case 1:
                        {
                            if(GameManager.data.sound)
                            {
                                menuEntries[1].EntryText = "Sound: Off";
                                GameManager.data.sound = false;
                                GameManager.audio.SoundVolumeAll("Default", 0.0f);
                            }
                            else
                            {
                                menuEntries[1].EntryText = "Sound: On";
                                GameManager.data.sound = true;
                                GameManager.audio.SoundVolumeAll("Default", 1.0f);
                            }
                        }
                        break;
                    case 2:
                        {
                            if (GameManager.data.narration)
                            {
                                menuEntries[2].EntryText = "Narration: Off";                                
                                // Narration only stores the flag; nothing else changes here.
                                GameManager.data.narration = false;
                            }
                            else
                            {
                                menuEntries[2].EntryText = "Narration: On";
                                GameManager.data.narration = true;
                            }
                        }
                        break;
                } // end select                
            }

            base.HandleInput();
        }

        public override void SwappedHandler()
        {
            // On return after a zoom, the camera zooms back out to level 1.0 at the centre over
            // two seconds.
            if (zooming)
            {
                zooming = false;
                picZoom.ZoomInto(new Vector2(640, 360), 1.0f, TimeSpan.FromSeconds(2.0));
            }

            ((BOBGame)GameManager.game).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Toggle", new Vector2(0, 630), new Vector2(160, 630)),
                new SlideInControl(SlideInControl.ButtonType.b, "Back", new Vector2(0, 600), new Vector2(160, 600)));

            base.SwappedHandler();
        }

        public override void Update(GameTime gameTime)
        {
            // The exit sequence advances only while active. The order matters: FadeOut can reach
            // zero and TurnBack can start the turn in the same frame, and SwapToScreen runs last
            // to finish a turn the scene has reported done.
            if (currentScreenState == ScreenState.Active)
            {
                FadeIn();
                FadeOut();
                TurnPage();
                TurnBack();                
                SwapToScreen();
            }

            picZoom.UpdateCamera(gameTime);
            scene.Update(gameTime);

            HandleMenuInput(GameManager.player.Index);
            HandleInput();

            base.Update(gameTime);
        }

        public void TurnBack()
        {
            Debug.WriteLine(textAlpha);
            // Starts the backward turn on the first frame after the text has fully faded;
            // turningBack keeps the turn from starting again.
            if (swappingBack && textAlpha <= 0.0f)
            {
                if (!turningBack)
                {
                    scene.TurnBack();
                    turningBack = true;
                }
            }
        }

        public void TurnPage()
        {
            Debug.WriteLine(textAlpha);
            if (swapping && textAlpha <= 0.0f)
            {
                if (!pageTurning)
                {
                    scene.Turn();
                    pageTurning = true;
                }
            }
        }

        public void FadeIn()
        {
            // Raises opacity by 0.05 per update, so from 0 the text is fully shown after about 20
            // updates, then clamps at 1.
            if (!swapping && !swappingBack)
            {
                if (textAlpha < 1.0f)
                    textAlpha += 0.05f;
                else
                    textAlpha = 1.0f;
            }
        }

        public void FadeOut()
        {
            // Lowers opacity by 0.05 per update while an exit is pending and clamps at 0, which
            // TurnPage and TurnBack wait for.
            if (swapping)
            {
                if (textAlpha > 0.0f)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0.0f;
                }
            }

            if (swappingBack)
            {
                if (textAlpha > 0.0f)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0.0f;
                }
            }
        }

        public void SwapToScreen()
        {
            // Fires only after a turn started by this screen has finished.
            if (scene.Turned() && (pageTurning || turningBack))
            {
                // "BookClose" clears the state without a swap here.
                if(swapTo != "BookClose")
                    GameManager.screens.SwapScreen(myName, swapTo);

                // Every flag goes back to idle and the opacity to 0, so the screen fades in again
                // when it is next active.
                swapTo = "";
                swapping = false;
                swappingBack = false;

                pageTurning = false;
                turningBack = false;

                textAlpha = 0.0f;
            }
        }        
       
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // The scene is drawn with opaque blending and default depth testing; the sprite batch
            // below sets its own alpha blending.
            GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            scene.Draw(spriteBatch, picZoom.view);

            // Passing the camera view as the batch matrix makes the text and picture follow the
            // zoom.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, picZoom.view);    

            float prevHalfHeight = 0;
            float halfHeight = 0;
            float offset = -10;            
            float totalHeight = 0;            

            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (i > 0)
                {
                    prevHalfHeight = GameManager.gameText["MenuText"].Measure(menuEntries[i - 1].EntryText).Y / 2.0f;
                    offset = 15;
                }

                halfHeight = GameManager.gameText["MenuText"].Measure(menuEntries[i].EntryText).Y / 2.0f;

                totalHeight += prevHalfHeight + halfHeight + offset;

                // The selected entry is brown and the rest black, all scaled by textAlpha.
                if (i == selectedEntry)
                {
                    GameManager.gameText["MenuText"].Draw(menuEntries[i].EntryText, new Vector2(690, 250 + totalHeight), Color.Brown * textAlpha, 0, Text.Justification.Left);                    
                }
                else
                {
                    GameManager.gameText["MenuText"].Draw(menuEntries[i].EntryText, new Vector2(690, 250 + totalHeight), Color.Black * textAlpha, 0, Text.Justification.Left);                    
                }
            }

            pics[selectedEntry].Scale = new Vector2(0.5f);
            // This is set after the selected scale, so the third picture is always drawn at 0.35,
            // even when selected.
            pics[2].Scale = new Vector2(0.35f);
            // Only the selected entry's picture is drawn, faded by 0.777 on top of textAlpha.
            pics[selectedEntry].Draw(spriteBatch, new Vector2(462, 346), Color.White * textAlpha * 0.777f);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        public override void Reset()
        {
            selectedEntry = 0;
            base.Reset();
        }
    }
}
