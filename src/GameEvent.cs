/// <summary>
/// Keys of the Messenger events.
/// </summary>
public static class GameEvent
{
    /// <summary>
    /// Each string equals its constant's name; ChildManager listens to the four CHILD_ keys.
    /// </summary>
    public const string LANGUAGE_CHANGE = "LANGUAGE_CHANGE";
    public const string CHILD_CALL_BUTTON = "CHILD_CALL_BUTTON";
    public const string CHILD_UNCALL_BUTTON = "CHILD_UNCALL_BUTTON";
    public const string CHILD_EAT_BUTTON = "CHILD_EAT_BUTTON";
    public const string CHILD_SPECIAL_BUTTON = "CHILD_SPECIAL_BUTTON";
}
