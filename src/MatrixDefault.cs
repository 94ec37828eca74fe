/// <summary>
/// Fixed grid presets used by HandleGameplay.Awake: Large is 16 × 9 = 144 tiles, Medium 14 × 8 =
/// 112 and Small 12 × 7 = 84.
/// </summary>
public class MatrixDefault
{
    public static int LargeColumn = 16;
    public static int LargeRow = 9;
    public static float LargeSize = 79.0f;

    public static int MediumColumn = 14;
    public static int MediumRow = 8;
    public static float MediumSize = 89.0f;

    public static int SmallColumn = 12;
    public static int SmallRow = 7;
    public static float SmallSize = 101.0F;
}
