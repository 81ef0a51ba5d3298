/// <summary>
/// Run state shared by every scene: the level chosen in the level menu and the flags the level
/// scripts set while it plays.
/// </summary>
public static class Constants
{
    public enum ClothesType
    {
        Bottom,
        Top,
        CheckedShirt,
        PinappleShirt
    }

    /// <summary>
    /// The 0-based level chosen in the level menu.
    /// </summary>
    public static int selectedLevel;
    /// <summary>
    /// Index into QuestSystem.AllLevels of the mission that the selected level plays.
    /// </summary>
    public static int newLevelOrder;
    public static bool isPlayingDressAnimation;
    public static bool isPlantingLevel;
    /// <summary>
    /// The story typed on the cut scene's paper.
    /// </summary>
    public static string[] StoryLine = { "A new day begins for the family." };
}
