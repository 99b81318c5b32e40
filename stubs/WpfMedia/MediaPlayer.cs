// Stand-in for WPF's System.Windows.Media.MediaPlayer and System.Windows.Duration, written for this program
// (WPF does not exist under Mono): it plays nothing, keeps Source, Volume and Position, and raises MediaOpened on Open.
// Nothing is decoded, so the track's length stays unknown (NaturalDuration has no TimeSpan), as WPF reports it for media it cannot open.
using System;

namespace System.Windows
{
    public struct Duration
    {
        public bool HasTimeSpan { get { return false; } }

        public TimeSpan TimeSpan
        {
            get { throw new InvalidOperationException("Duration has no TimeSpan."); }
        }
    }
}

namespace System.Windows.Media
{
    public class MediaPlayer
    {
        public event EventHandler MediaOpened;

        public Uri Source { get; private set; }

        public double Volume { get; set; } = 0.5;

        public TimeSpan Position { get; set; }

        public Duration NaturalDuration { get; private set; }

        public void Open(Uri source)
        {
            Source = source;
            Position = TimeSpan.Zero;
            NaturalDuration = new Duration();
            MediaOpened?.Invoke(this, EventArgs.Empty);
        }

        public void Play()
        {
        }

        public void Stop()
        {
            Position = TimeSpan.Zero;
        }

        public void Close()
        {
            Source = null;
            Position = TimeSpan.Zero;
        }
    }
}
