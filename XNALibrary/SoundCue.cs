/*
 * Wraps one XACT cue fetched by name from a sound bank. LoadSound must run before Play or Apply3D,
 * because those two methods use the cue directly. Stop, Pause, Resume and the state queries first
 * check that a cue exists and is not disposed.
 */
namespace XNALibrary
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;

    /// <summary>
    /// A named XACT cue. It is safe to query before LoadSound and after Dispose: it then reports
    /// stopped.
    /// </summary>
    public class SoundCue
    {
        private Cue cue;

        public string SoundName { get; private set; }

        public SoundCue()
        {
        }

        public SoundCue(string soundName)
        {
            SoundName = soundName;
        }

        public void LoadSound(SoundBank soundBank)
        {
            // Each call replaces the held cue with the one the bank returns for SoundName.
            cue = soundBank.GetCue(SoundName);
        }

        public void Play()
        {
            cue.Play();
        }

        public void Play(AudioListener listener, Vector3 emitterPosition)
        {
            // Positioning is applied before Play, so the cue starts at the emitter's position.
            Apply3D(listener, emitterPosition);
            cue.Play();
        }

        public void Apply3D(AudioListener listener, Vector3 emitterPosition)
        {
            // A fresh emitter carries only the position, and its velocity stays zero.
            AudioEmitter emitter = new AudioEmitter();
            emitter.Position = emitterPosition;
            cue.Apply3D(listener, emitter);
        }

        public void Stop(bool asAuthored)
        {
            if (cue != null && !cue.IsDisposed)
                cue.Stop(asAuthored ? AudioStopOptions.AsAuthored : AudioStopOptions.Immediate);
        }

        public void Pause()
        {
            if (cue != null && !cue.IsDisposed)
                cue.Pause();
        }

        public void Resume()
        {
            if (cue != null && !cue.IsDisposed)
                cue.Resume();
        }

        public bool IsPlaying()
        {
            return cue != null && !cue.IsDisposed && cue.IsPlaying;
        }

        public bool IsPaused()
        {
            return cue != null && !cue.IsDisposed && cue.IsPaused;
        }

        public bool IsStopped()
        {
            // Reports stopped when no cue is loaded or it is disposed, unlike the other two
            // queries.
            return cue == null || cue.IsDisposed || cue.IsStopped;
        }

        public void Dispose()
        {
            // The field keeps the disposed cue, so the checks above rely on IsDisposed.
            if (cue != null)
                cue.Dispose();
        }
    }
}
