/*
 * Holds the prefab objects and tk2d sprite collections that other scripts create things from,
 * grouped into inspector sections by Header. Awake publishes the last woken instance, so the
 * fields must be filled before the object wakes, as Scenes.BuildPrefabs does.
 */
using UnityEngine;

/// <summary>
/// The prefabs and sprite collections that the game's scripts create things from.
/// </summary>
public class PrefabManager : MonoBehaviour
{
    public static PrefabManager instance;

    [Header("Dialogue")]
    public GameObject _textDialogueBubble;
    public GameObject _emojiDialogueBubble;
    public GameObject _animatingInputButton;
    public GameObject _animatingInputButtonCanvas;
    public GameObject _emojiSprite;
    public GameObject _emojiSpriteCanvas;
    public tk2dSpriteCollectionData _emojiCollection;

    [Header("World")]
    public tk2dSpriteCollectionData _worldObjectsCollection;
    public tk2dSpriteCollectionData _worldObjectsCollectionCamp;
    public GameObject _heartPickupFX;
    public GameObject _upgradePickup;
    public GameObject _spentMineral;
    public GameObject _holeHeartBreakFX;
    public GameObject _holeSkullAndCrossbonesFX;

    [Header("Weapons")]
    public GameObject _cannonProjectileHitFX;
    public GameObject _bigParticleHitFX;
    public GameObject _pollenGasField;

    /// <summary>
    /// Scenes.BuildPrefabs fills Prairie to Snow by building the name _sideWallSprite plus the
    /// biome, so these names must keep that pattern. Volcano is set directly.
    /// </summary>
    [Header("Side Walls")]
    public GameObject _sideWallSpritePrairie;
    public GameObject _sideWallSpriteForest;
    public GameObject _sideWallSpriteJungle;
    public GameObject _sideWallSpriteDesert;
    public GameObject _sideWallSpriteSnow;
    public GameObject _sideWallSpriteVolcano;
    public GameObject _lavaBubbleLargeFX;
    public GameObject _lavaSteamFX;

    [Header("Training Zone")]
    public GameObject _killEnemiesZoneHelperArrow;

    private void Awake()
    {
        instance = this;
    }
}
