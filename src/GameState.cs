/// <summary>
/// Static settings read across scenes; two-player mode is on by default.
/// </summary>
public static class GameState
{
    public static bool SkipTapToStart;
    public static bool GoToDiscipline;
    public static Discipline CurrentDiscipline;
    public static bool Is2PlayerGame = true;
    public static bool TrailerInvisibleButtons;
}
