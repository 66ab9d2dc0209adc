/*
 * The values are -1, 0 and 1, so negating Forward's number gives Reverse, and Toggle stays 0.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
