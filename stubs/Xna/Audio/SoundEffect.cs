// Stand-in for XNA's SoundEffect, written for this program: plays nothing; an instance counts as playing
// for the length of its sound.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        public static float MasterVolume { get; set; } = 1f;

        // Reads the length of a PCM .wav file from its "fmt " and "data" chunks.
        internal SoundEffect(Stream wave)
        {
            using (BinaryReader reader = new BinaryReader(wave, Encoding.ASCII))
            {
                reader.ReadBytes(12);
                int bytesPerSecond = 0;
                while (Duration == TimeSpan.Zero)
                {
                    string id = new string(reader.ReadChars(4));
                    int size = reader.ReadInt32();
                    if (id == "data")
                        Duration = TimeSpan.FromSeconds((double)size / bytesPerSecond);
                    else if (id == "fmt ")
                    {
                        reader.ReadBytes(8);
                        bytesPerSecond = reader.ReadInt32();
                        reader.ReadBytes(size - 12 + (size & 1));
                    }
                    else
                        reader.ReadBytes(size + (size & 1));
                }
            }
        }

        public TimeSpan Duration { get; private set; }

        public bool Play()
        {
            CreateInstance().Play();
            return true;
        }

        public SoundEffectInstance CreateInstance()
        {
            return new SoundEffectInstance(this);
        }
    }

    public class SoundEffectInstance
    {
        readonly SoundEffect effect;
        readonly Stopwatch clock = new Stopwatch();

        internal SoundEffectInstance(SoundEffect effect)
        {
            this.effect = effect;
        }

        public SoundState State { get { return clock.IsRunning && clock.Elapsed < effect.Duration ? SoundState.Playing : SoundState.Stopped; } }

        public void Play()
        {
            if (State == SoundState.Stopped)
                clock.Restart();
        }

        public void Stop()
        {
            clock.Reset();
        }
    }

    /// <summary>
    /// This stub has only Playing and Stopped, whereas XNA's SoundState also has Paused. An
    /// instance counts as Playing only from Play until its sound's length has passed or Stop is
    /// called.
    /// </summary>
    public enum SoundState { Playing, Stopped }
}
