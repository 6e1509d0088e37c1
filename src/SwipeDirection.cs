/// <summary>
/// Bit flags, one bit each; Up | Right combines to 9.
/// </summary>
[System.Flags]
public enum SwipeDirection
{
    None = 0,
    Up = 1,
    Down = 2,
    Left = 4,
    Right = 8
}
