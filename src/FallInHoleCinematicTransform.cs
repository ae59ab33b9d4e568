/*
 * Handles one hit point of the hole-fall sequence. Given the TAKE_DAMAGE string, it deals hole
 * damage at this transform and spawns a skull or heartbreak effect, depending on whether the
 * player is poisoned. On every call, whatever the string, it shakes the camera, plays a klunk and
 * rumbles.
 */
using UnityEngine;

public class FallInHoleCinematicTransform : MonoBehaviour
{
    public const string TAKE_DAMAGE_PARAM = "TAKE_DAMAGE";

    [HideInInspector]
    public Hole _associatedHole;

    public void HitPointShake(string takeDamage)
    {
        if(takeDamage == TAKE_DAMAGE_PARAM)
        {
            HeartManager.instance.TakeDamageFromHole(transform);

            if(PoisonBlob.PlayerIsPoisoned())
            {
                GameObject newFx = GameObject.Instantiate(PrefabManager.instance._holeSkullAndCrossbonesFX);
                newFx.transform.SetParent(ResolutionAdjuster.Instance.transform);
                // Zeroing the local position after parenting centres the effect on the resolution
                // adjuster.
                newFx.transform.localPosition = Vector3.zero;
            }
            else
            {
                GameObject newFx = GameObject.Instantiate(PrefabManager.instance._holeHeartBreakFX);
                newFx.transform.SetParent(ResolutionAdjuster.Instance.transform);
                newFx.transform.localPosition = Vector3.zero;
            }
        }

        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakeUsingPreset("Damage");
        SFXManager.Instance.PlayFallSequenceKlunk();
        RumbleManager.Instance.PlayRumbleOneshot(RumbleOneshot.HoleHit);
    }
}
