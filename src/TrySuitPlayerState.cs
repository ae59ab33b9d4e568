/*
 * Plain data holder for a player's minerals, hearts, thorns, shield and poison state.
 */
using UnityEngine;

public class TrySuitPlayerState
{
    public int _numMinerals;
    public int _numHearts;
    public int _numThorns;
    public int _shieldCount;
    public bool _reflectShield;
    public bool _poisoned;
}
