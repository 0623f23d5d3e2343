/// <summary>
/// Names of QuestManager.questHelpers slots. Satisfies is slot 0, the Find Home quest that every
/// other quest waits for.
/// </summary>
public enum QuestHelp
{
    Satisfies = 0
}
