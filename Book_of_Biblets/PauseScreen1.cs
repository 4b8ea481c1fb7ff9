/*
 * Defines a popup pause screen. When swapped in, it pauses all sounds and the song and shows
 * "Resume Game" and "Exit Game" controls. While active, A resumes the audio and swaps back to the
 * screen it covers. Back or Start swaps to "FirstChaps", stops the sounds and plays "Theme". The
 * pause image is drawn at the screen centre, faded by the transition position.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using XNALibrary;
using Microsoft.Xna.Framework.Input;

namespace Book_of_Biblets {
	public class PauseScreen1 : Screen {
		Sprite texture = new Sprite("Misc//Pause screen");

		public PauseScreen1()
			: base() {
			IsPopup = true;
			overlapTransition = false;
		}

		public override void LoadContent() {
			texture.LoadContent(GameManager.content);
			base.LoadContent();
		}

		public override void SwappedHandler() {
			GameManager.audio.PauseAllSounds();
			GameManager.audio.PauseSong();
			(GameManager.game as BOBGame).ChangeControls(new SlideInControl[]{
							 new SlideInControl(SlideInControl.ButtonType.a, "Resume Game", new Vector2(460, 460), new Vector2(550, 460), Color.Black),
							 new SlideInControl(SlideInControl.ButtonType.start, "Exit Game", new Vector2(460, 490), new Vector2(550, 490), Color.Black)});
			base.SwappedHandler();
		}

		public override void HandleInput() {
			// Input is ignored unless the screen is fully active, for example during its
			// transitions.
			if (currentScreenState != ScreenState.Active)
				return;

			if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Microsoft.Xna.Framework.Input.Buttons.A)) {
				GameManager.audio.ResumeSong();
				GameManager.audio.ResumeAllSounds();
				// covering is the screen beneath this popup, so this swap returns to the paused
				// game.
				GameManager.screens.SwapScreen(myName, covering.myName);
			}
			if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Microsoft.Xna.Framework.Input.Buttons.Start)) {
				GameManager.screens.SwapScreen(myName, "FirstChaps"); GameManager.audio.StopAllSounds(false);
				GameManager.audio.PlaySong("Theme");
			}

			base.HandleInput();
		}

		public override void Update(GameTime gameTime) {
			// Update runs this screen's input handling itself before the base update.
			HandleInput();

			base.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch) {
			spriteBatch.Begin();
			// Multiplying White by transitionPosition scales all channels, so the image fades in
			// and out with the transition.
			texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);
			spriteBatch.End();

			base.Draw(spriteBatch, primBatch);
		}
	}
}
