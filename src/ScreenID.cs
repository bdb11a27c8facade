/// <summary>
/// Screen identifiers start at NONE = 0; the trailing NUM equals eight, the count of members before
/// it.
/// </summary>
public enum ScreenID
{
	NONE = 0,
	START_SCREEN,
	GAMEPLAY_SCREEN,
	SHOP_SCREEN,
	CHALLENGES_SCREEN,
	ENDLESS_CUP_SELECTION_SCREEN,
	CHALLENGES_MAP_SCREEN,
	XP_REWARD_SCREEN,

	NUM
}
