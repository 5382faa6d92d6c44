/*
 * Playback direction values, signed so Reverse is -1 and Forward is 1.
 */
namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}
