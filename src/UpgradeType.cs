/// <summary>
/// Upgrade identifiers; Antidote is fixed at 14, so 13 has no name and later members count on from
/// 15. Values here differ from the matching GameUpgradeTypeFlags bits, so the two cannot be cast
/// into each other.
/// </summary>
public enum UpgradeType
{
	None,
	Checkpoint,
	Miner,
	OneHeart,
	Shotgun,
	RadiusHoleFill,
	Invisibility,
	Jump,
	ArrowTrapHorizontal,
	ArrowTrapVertical,
	AvalancheTrap,
	ManeaterTrap,
	PoisonPlantTrap,
	Antidote = 14,
	RemoveTrap,
	RandomTrap,
	StarPower,
	Thwomp,
	Thorns,
	HeartFragment,
	Warp,
	TimeSlow,
	Sun,
	Moon,
	Pistol,
	HorizontalProjectileThorns,
	VerticalProjectileThorns,
	Shield,
	RadiusTeleport,
	ReflectBullet,
	CreateNodes,
	Bomb,
	Cauldron,
	TeslaCoil,
	HomingShot,
	QuadLaser,
	FreePlanting,
	SwingMace,
	RedHotRock,
	EnemyFreeze,
	MineLayer,
	Boomerang,
	CrystalHeart
}
