/*
 * Bit flags, one unsigned bit per upgrade kind, so a set of upgrades fits in one uint and combines
 * with bitwise OR; None is zero.
 */
using System;

[Flags]
public enum GameUpgradeTypeFlags : uint
{
	None = 0u,
	Shotgun = 1u,
	RadiusHoleFill = 2u,
	Invisibility = 4u,
	Jump = 8u,
	ArrowTrapVertical = 0x10u,
	AvalancheTrap = 0x20u,
	ManeaterTrap = 0x40u,
	PoisonPlantTrap = 0x80u,
	Antidote = 0x100u,
	StarPower = 0x200u,
	Thwomp = 0x400u,
	HeartFragment = 0x800u,
	Warp = 0x1000u,
	TimeSlow = 0x2000u,
	Pistol = 0x4000u,
	HorizontalProjectileThorns = 0x8000u,
	VerticalProjectileThorns = 0x10000u,
	Shield = 0x20000u,
	RandomTrap = 0x40000u,
	ReflectBullet = 0x80000u,
	Bomb = 0x100000u,
	Cauldron = 0x200000u,
	HomingShot = 0x400000u,
	QuadLaser = 0x800000u,
	SwingMace = 0x1000000u,
	RedHotRock = 0x2000000u,
	MineLayer = 0x4000000u,
	/// <summary>
	/// Boomerang uses bit 27, leaving bits 28 to 31 free.
	/// </summary>
	Boomerang = 0x8000000u
}
