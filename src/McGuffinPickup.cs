/*
 * A pickup shown in one of five colors. Setting McGuffinIndex picks the sprite, and collecting it
 * reports that index to McGuffinUI, plays a sound and destroys the object.
 */
using UnityEngine;

public class McGuffinPickup : Pickup {
    tk2dSprite _sprite;

    int _mcGuffinIndex;

    public int McGuffinIndex {
        get { return _mcGuffinIndex; }
        // _sprite is set in Awake, so this setter works only after Awake; an index such as 5 or -1
        // is still stored but leaves the sprite unchanged and only logs.
        set {
            _mcGuffinIndex = value;
            switch (_mcGuffinIndex) {
                case 0:
                    _sprite.SetSprite("mcguffin_red");
                    break;
                case 1:
                    _sprite.SetSprite("mcguffin_yellow");
                    break;
                case 2:
                    _sprite.SetSprite("mcguffin_green");
                    break;
                case 3:
                    _sprite.SetSprite("mcguffin_blue");
                    break;
                case 4:
                    _sprite.SetSprite("mcguffin_purple");
                    break;
                default:
                    Debug.Log("Unexpected mcguffin index!");
                    break;
            }
        }
    }

    private void Awake() {
        _sprite = GetComponent<tk2dSprite>();
    }

    protected override void PickUp() {
        McGuffinUI.Instance.PickedUpMcGuffin(McGuffinIndex);

        SFXManager.Instance.PlayMcGuffinPickup();

        Destroy(gameObject);
    }
}
