/// <summary>
/// Enemy kind identifiers with implicit values 0 to 38, then SlowFollowFlyer fixed at 40 and later
/// members counting on to 44, so 39 has no name; inserting a member before 40 renumbers every later
/// implicit value.
/// </summary>
public enum EnemyType
{
	None,
	LeapSpikeWorm,
	RockSlug,
	ExplodingGnat,
	WormShooter,
	FollowWorm,
	RightAngleWorm,
	Grub,
	SpinningBlade,
	WanderingFly,
	WanderingLOSShooter,
	WanderingLeapSpider,
	FollowingLeapSpider,
	FollowingFly,
	FollowingLeapSpikeWorm,
	VerticalPacer,
	CircularPacer,
	BouncingFly,
	LosSpinningLaser,
	HorizontalPacerShooter,
	LevelLaser,
	PacingLevelLaser,
	RotatingCannon,
	DummyTarget,
	DummyCircleCopter,
	SlowFollowWorm,
	SpawnerSlowFollow,
	SpawnerBouncingFly,
	PunchDolphin,
	StationaryRing,
	LOSChargingDiagonal,
	MineralFly,
	AppearingShooter,
	VerticalPacerShooter,
	Tumbleweed,
	TumbleweedSpawner,
	NodeFly,
	RunAndShoot,
	MortarLauncher,
	SlowFollowFlyer = 40,
	PuncherBoss,
	CrystalBird,
	VolcanoBossVulnerability,
	VolcanoBossFlyer
}
