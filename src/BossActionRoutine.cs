/// <summary>
/// Two boss attack routines: shooting bullets or shooting a laser.
/// </summary>
internal enum BossActionRoutine
{
	ShootBullets,
	ShootLaser
}
