/// <summary>
/// Area identifiers with partly explicit values, so declaration order differs from numeric order
/// and 13 has no name.
/// </summary>
public enum Biome
{
	None,
	Title,
	Tutorial,
	Ravine,
	Forest,
	UnlockingKillEnemies = 12,
	TutorialNightIntro = 14,
	Jungle = 5,
	Desert,
	Snow,
	Inside,
	PostForestCamp,
	PostJungleCamp,
	PostDesertCamp,
	VineguardRoom = 15,
	Mountain,
	Volcano,
	Basecamp,
	EndGame,
	SummitBoss,
	PostSnowCamp,
	PrairieBasecamp,
	CreditsSummitBoss,
	CreditsVolcanoBoss
}
