/*
 * Plays XACT audio as a game component: XACTProject builds the engine, wave bank and sound bank
 * from a project folder, and the play, volume and update calls rely on them being loaded. One song
 * is tracked on its own in currentSong, while short sounds go into a fixed table of up to 300
 * slots that the name-based stop, pause, resume and query calls scan. Update drives the engine
 * each frame and frees slots whose cues are no longer playing, and Dispose releases the banks and
 * engine. 3D sounds are placed relative to one shared listener whose position is exposed as
 * ListenerPosition.
 */
namespace XNALibrary
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Input;

    public class AudioManager : GameComponent
    {
        /// <summary>
        /// Reads and writes the shared listener that PlaySound with an emitter and Apply3D position
        /// cues against, so a change affects only later calls.
        /// </summary>
        public Vector3 ListenerPosition
        {
            get
            {
                return listener.Position;
            }

            set
            {
                listener.Position = value;
            }
        }

        /// <summary>
        /// Capacity of playingSounds; once every slot holds a cue, PlaySound loads but no longer
        /// plays new sounds until Update or StopAllSounds frees a slot.
        /// </summary>
        private const int MaxSounds = 300;

        private ContentManager content;
        private AudioEngine engine;
        private SoundBank soundBank;
        private WaveBank waveBank;

        private SoundCue currentSong;
        /// <summary>
        /// Slot table of sounds started by PlaySound; a null entry is a free slot, and
        /// GetAvailableIndex hands out the lowest one.
        /// </summary>
        private SoundCue[] playingSounds = new SoundCue[MaxSounds];
        private AudioListener listener = new AudioListener();

        public AudioManager(Game game)
            : base(game)
        {
            content = new ContentManager(game.Content.ServiceProvider, game.Content.RootDirectory);
        }

        public AudioManager(Game game, string contentFolder)
            : base(game)
        {
            content = new ContentManager(game.Content.ServiceProvider, contentFolder);
        }

        /// <summary>
        /// Must run before Update, SongVolume, SoundVolumeAll or any play call, since they use the
        /// engine or sound bank made here. Paths start at the GameManager content root, and the
        /// banks must be named Wave Bank.xwb and Sound Bank.xsb beside the settings file; for path
        /// "Audio" and name "Game" the engine reads root\Audio\Game.xgs.
        /// </summary>
        public void XACTProject(string path, string name)
        {
            engine = new AudioEngine(GameManager.content.RootDirectory + "\\" + path + "\\" + name + ".xgs");
            waveBank = new WaveBank(engine, GameManager.content.RootDirectory + "\\" + path + "\\Wave Bank.xwb");
            soundBank = new SoundBank(engine, GameManager.content.RootDirectory + "\\" + path + "\\Sound Bank.xsb");
        }

        /// <summary>
        /// Each bank is disposed before the engine it was created from, and each is skipped if
        /// XACTProject never ran.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (soundBank != null) soundBank.Dispose();
            if (waveBank != null) waveBank.Dispose();
            if (engine != null) engine.Dispose();

            base.Dispose(disposing);
        }

        #region Song Methods
        /// <summary>
        /// The previous song is stopped at once rather than as authored, and disposed, before the
        /// new cue is loaded from the sound bank and started.
        /// </summary>
        public void PlaySong(string songName)
        {
            if (currentSong != null)
            {
                currentSong.Stop(false);
                currentSong.Dispose();
            }

            SoundCue newSong = new SoundCue(songName);
            newSong.LoadSound(soundBank);
            newSong.Play();
            currentSong = newSong;
        }

        public void StopSong(bool asAuthored)
        {
            if (currentSong != null)
            {
                if (!currentSong.IsStopped()) currentSong.Stop(asAuthored);
                // Clearing currentSong without disposing it makes IsSongPlaying return false and
                // later pause or resume calls do nothing.
                currentSong = null;
            }
        }

        public void PauseSong()
        {
            if (currentSong != null)
            {
                if (currentSong.IsPlaying()) currentSong.Pause();
            }
        }

        public void ResumeSong()
        {
            if (currentSong != null)
            {
                if (currentSong.IsPaused()) currentSong.Resume();
            }
        }

        /// <summary>
        /// True only when a song is set and its cue reports playing.
        /// </summary>
        public bool IsSongPlaying()
        {
            if (currentSong != null)
            {
                if (currentSong.IsPlaying()) return true;
            }

            return false;
        }

        public void SongVolume(float volume)
        {
            // Sets the volume of the XACT category named "Music", so every cue authored in that
            // category changes, not only the current song.
            engine.GetCategory("Music").SetVolume(volume);
        }
        #endregion

        #region Sound Methods
        
        /// <summary>
        /// Loads the cue, takes a free slot and plays it at emitterPos relative to the listener.
        /// When no slot is free, or InstancePlayLimitException is thrown, the cue is still returned
        /// but was never played or stored, so the name-based calls and Update do not see it.
        /// </summary>
        public SoundCue PlaySound(string soundName, Vector3 emitterPos)
        {
            SoundCue newSound = new SoundCue(soundName);

            try
            {
                newSound.LoadSound(soundBank);

                int openSlot = GetAvailableIndex();
                if (openSlot >= 0)
                {
                    newSound.Play(listener, emitterPos);
                    playingSounds[openSlot] = newSound;
                }
            }
            catch (InstancePlayLimitException)
            {
            }

            return newSound;
        }

        /// <summary>
        /// Same slot handling as the 3D overload, but the cue plays without listener or emitter
        /// positioning.
        /// </summary>
        public SoundCue PlaySound(string soundName)
        {
            SoundCue newSound = new SoundCue(soundName);

            try
            {
                newSound.LoadSound(soundBank);

                int openSlot = GetAvailableIndex();
                if (openSlot >= 0)
                {
                    newSound.Play();
                    playingSounds[openSlot] = newSound;
                }
            }
            catch (InstancePlayLimitException)
            {
            }

            return newSound;
        }

        /// <summary>
        /// Re-positions a cue against the current listener; PlaySound applies the emitter position
        /// only when the cue starts.
        /// </summary>
        public void Apply3D(SoundCue cue, Vector3 emitterPos)
        {
            cue.Apply3D(listener, emitterPos);
        }

        /// <summary>
        /// Works on any cue, tracked or not; a tracked cue keeps its slot until the next Update
        /// finds it no longer playing.
        /// </summary>
        public void StopSound(SoundCue cue, bool asAuthored)
        {
            if (!cue.IsStopped()) cue.Stop(asAuthored);
        }

        /// <summary>
        /// Stops every tracked cue with this name, not only the first.
        /// </summary>
        public void StopSound(string name, bool asAuthored)
        {
            for (int i=0; i<playingSounds.Length; ++i)
            {
                if (playingSounds[i] != null)
                {
                    if (playingSounds[i].SoundName == name)
                    {
                        StopSound(playingSounds[i], asAuthored);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike StopSound, each cue is disposed and its slot emptied straight away.
        /// </summary>
        public void StopAllSounds(bool asAuthored)
        {
            for (int i = 0; i < playingSounds.Length; ++i)
            {
                if (playingSounds[i] != null)
                {
                    playingSounds[i].Stop(asAuthored);
                    RemovePlayingSound(i);
                }
            }
        }

        public void PauseAllSounds()
        {
            for (int i = 0; i < playingSounds.Length; ++i)
            {
                if (playingSounds[i] != null)
                {
                    playingSounds[i].Pause();
                }
            }
        }

        public void ResumeAllSounds()
        {
            for (int i = 0; i < playingSounds.Length; ++i)
            {
                if (playingSounds[i] != null)
                {
                    if (playingSounds[i].IsPaused()) playingSounds[i].Resume();
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // XACT advances its cues only when the engine is updated each frame.
            engine.Update();

            // Slots whose cues are no longer playing are disposed and cleared here, which is how
            // finished sounds give their slots back.
            for (int i = 0; i < playingSounds.Length; ++i)
            {
                if (playingSounds[i] != null)
                {
                    if (!playingSounds[i].IsPlaying())
                    {
                        RemovePlayingSound(i);
                    }
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Sets the volume of the XACT category named catName, affecting every cue authored in that
        /// category.
        /// </summary>
        public void SoundVolumeAll(string catName, float volume)
        {
            engine.GetCategory(catName).SetVolume(volume);
        }


        public bool IsSoundPlaying(SoundCue cue)
        {
            if (cue != null) return cue.IsPlaying();
            else return false;
        }

        /// <summary>
        /// Returns the state of the first tracked cue with this name, so a later slot holding the
        /// same name is never checked.
        /// </summary>
        public bool IsSoundPlaying(string name)
        {
            for (int i = 0; i < playingSounds.Length; ++i)
            {
                if (playingSounds[i] != null)
                {
                    if (playingSounds[i].SoundName == name)
                    {
                        return playingSounds[i].IsPlaying();
                    }
                }
            }

            return false;
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Lowest free slot, or -1 when all MaxSounds slots are taken; a linear scan of up to 300
        /// entries on every play.
        /// </summary>
        private int GetAvailableIndex()
        {
            for (int i = 0; i < playingSounds.Length; ++i)
            {
                if (playingSounds[i] == null) return i;
            }

            return -1;
        }
        /// <summary>
        /// Disposes the cue and frees its slot; the caller must have checked that the slot holds a
        /// cue.
        /// </summary>
        private void RemovePlayingSound(int index)
        {
            playingSounds[index].Dispose();
            playingSounds[index] = null;
        }
        #endregion
    }
}
