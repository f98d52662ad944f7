/// <summary>
/// Whether the game runs or stands paused.
/// </summary>
public enum EGameMode {
	normal,
	pause
}
