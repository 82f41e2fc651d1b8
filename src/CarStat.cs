/// <summary>
/// Names three car statistics, DMG, STEARING and SPEED, as enum values.
/// </summary>
public enum CarStat
{
	DMG,
	STEARING,
	SPEED
}
