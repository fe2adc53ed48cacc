/// <summary> The input action maps. NONE leaves the current map as it is. </summary>
public enum EActionMaps
{
	NONE,
	PLAYER,
	UI
}
