/*
 * Two choices: leave the target alone, or enable it and play.
 */
namespace AnimationOrTween
{
    public enum EnableCondition { DoNothing, EnableThenPlay }
}
