/// <summary>
/// What EnemySightRay wakes: a soldier that starts to fire once it sees the player.
/// </summary>
public interface SoldirBodyOneShoot
{
	void solderActive ();
}
