/// <summary>
/// Day event kinds numbered 0 to 5 in order; NONE is 5, not 0.
/// </summary>
public enum DayEventType{
	POWER,
	MANAGER,
	CRITIC,
	FIREMAN,
	HEALTH,
	NONE
}
