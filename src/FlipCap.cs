using UnityEngine;

/// <summary>
/// Start and Update are empty, so this has no behaviour.
/// </summary>
public class FlipCap : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
}
