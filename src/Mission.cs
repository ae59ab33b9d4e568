/// <summary>
/// Mission identifiers with implicit sequential values from 0 (KillNumEnemies) to 22 (FinalQuest);
/// inserting a member renumbers every later one.
/// </summary>
public enum Mission
{
	KillNumEnemies,
	GetCrystalRoomSuit,
	GetNumMinerals,
	GetNumThorns,
	GetNumHearts,
	ReachPostForestCamp,
	DeliverForestTeleporterOrb,
	TryAura,
	CampNoDamage,
	BuyShopItem,
	CampSpeedRun,
	SharpshooterChallenge,
	BuyOutShop,
	PlantNonDefaultSuits,
	DeliverJungleTeleporterOrb,
	TrySacrifice,
	NoPlanting,
	RaceChallenge,
	CurePoison,
	GetNumSuits,
	CompleteCaveJumping,
	DeliverDesertTeleporterOrb,
	FinalQuest
}
