// State of a quest in model_NormalQuest's list (badge and buttons of the quest windows follow it).
public enum QuestState { NONE, NEW, PROGRESSING, CHECK, DONE }
