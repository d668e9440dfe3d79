/*
 * Twelve states, one for each pairing of four facings (down, left, right, up) with idle, walk or
 * run.
 */
namespace Tiny.Battle
{
    /// <summary>
    /// 2D租客动画状态，名字即 Animator 中的状态名
    /// </summary>
    public enum Animation2DState
    {
        Down_Idle,
        Left_Idle,
        Right_Idle,
        Up_Idle,
        Down_Walk,
        Left_Walk,
        Right_Walk,
        Up_Walk,
        Down_Run,
        Left_Run,
        Right_Run,
        Up_Run,
    }
}
