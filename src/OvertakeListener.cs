/// <summary>
/// Told by the Overtaker of each close overtake, with the player's speed at that moment.
/// </summary>
public interface OvertakeListener {
	void OnOvertakeDone(float speed);
}
