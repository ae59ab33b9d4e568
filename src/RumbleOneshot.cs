/// <summary>
/// One-off controller rumble events, named by their gameplay cause.
/// </summary>
public enum RumbleOneshot
{
	Trampoline,
	HoleHit,
	Death,
	CollisionStop,
	TakeDamage,
	MineDrop,
	Explosion
}
