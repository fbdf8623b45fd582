/// <summary>
/// Stages of a building; Building.ChangeState picks its behaviour by these.
/// </summary>
public enum BuildingState { SEARCHING_GROUND, NORMAL, INSTALLING }
