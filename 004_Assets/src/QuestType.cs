/// <summary>
/// A quest is either a normal one or a forced one.
/// </summary>
public enum QuestType { NORMAL, FORCED }
