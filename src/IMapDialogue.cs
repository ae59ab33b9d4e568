/*
 * Abstract base for dialogue bubbles driven by a phrase key, format parameters and next-phrase
 * calls.
 */
using UnityEngine;

public abstract class IMapDialogue : MonoBehaviour {

    public abstract float LocalXOffset { get; set; }

    public abstract bool IsComplete { get; }

    public abstract void ShowNextPhrase ();

    public abstract void SetPhrase ( string dialogueKey );

    public abstract void SetParams ( params string[] parms );
}
