/*
 * Serializable projectile settings; lifespan, speed and the hit and behaviour flags are saved,
 * while fields marked NonSerialized are not saved and start at defaults when loaded.
 */
using System;
using UnityEngine;

[Serializable]
public struct ProjectileData
{
	[NonSerialized]
	public Vector2 _travelDir;

	public float _lifespan;

	public float _speed;

	[NonSerialized]
	public int _damage;

	[NonSerialized]
	public bool _poisoned;

	public bool _hitsPlayer;

	public bool _hitsCreatures;

	public bool _hitsShieldBlockers;

	public bool _surviveMultipleTargets;

	public bool _destroyable;

	public bool _bigBullet;

	[NonSerialized]
	public bool _homing;

	[NonSerialized]
	public bool _ownedByPlayer;
}
