public class GameDefines
{
    /// <summary>
    /// True only in the review build, which reads banwordstishen.txt instead of banwords.txt.
    /// </summary>
    public static bool ISForShenHe = false;
}
