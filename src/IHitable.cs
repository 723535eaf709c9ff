/// <summary>
/// Anything that bullets, explosions and hazards can damage.
/// </summary>
public interface IHitable
{
	void TakeDamage(float amount, Jalleren.HitType type);
}
