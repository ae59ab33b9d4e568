/// <summary>
/// Aura kinds with explicit values, leaving 6, 7, 9 and 12 without a name.
/// </summary>
public enum AuraType
{
	None,
	TeleportPostForest = 1,
	TeleportPostJungle,
	TeleportPostDesert,
	SummitBoss,
	LowHealthFreeloader,
	Retaliation = 8,
	Vampire = 10,
	HolePop,
	MineralsAreHealth = 13,
	BounceProjectileFriend,
	DamageGhost,
	CrystalMagnet,
	MineFiend,
	SeekingShots,
	ScaleShots,
	PoisonShots
}
