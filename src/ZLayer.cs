/// <summary>
/// Named layers; Walls is implicitly 13 and Nodes is fixed at 15, so 14 has no name, and explicit
/// values continue to Minerals at 27.
/// </summary>
public enum ZLayer
{
	None,
	Camera,
	ZoomTransitionPlane,
	ObscuredSeedShadow,
	Clouds,
	FX,
	Bar,
	Dialogue,
	WorldSpaceCanvas,
	FlyingUpwardSeed,
	BossLasers,
	Elringus,
	CloudShadows,
	Walls,
	Nodes = 15,
	EnvironmentObjectBottomSprite = 16,
	Masks = 17,
	Holes = 18,
	Backgrounds = 19,
	BackgroundEnemy = 20,
	Decals = 21,
	VineguardRoomChasm,
	BehindMountain = 23,
	WorldAnimation = 24,
	WallLasers = 25,
	NoClipEnvironmentObject = 26,
	Minerals = 27
}
