/// <summary>
/// Enumerates six item kinds: CAR plus paint, spoiler, bumper, neon and rims.
/// </summary>
public enum ItemType
{
	CAR,
	CARPAINT,
	SPOILER,
	BUMPER,
	NEON,
	RIMS
}
