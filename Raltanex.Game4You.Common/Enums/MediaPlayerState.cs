/*
 * The three playback states: paused, playing and stopped.
 */
namespace Raltanex.Game4You.Common.Enums
{
    public enum MediaPlayerState
    {
        Paused,
        Playing,
        Stopped
    }
}
