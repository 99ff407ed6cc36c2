/// <summary>
/// The tasks a parking can start.
/// </summary>
public enum Tasks
{
	FireMenPick,
	FireMenDrop,
	SafePersonsDrop,
	FireExtinguish,
	FireLadderTask,
	LadderTask
}
