using UnityEngine;

/// <summary>
/// The part of a character that snowballs touch; it leads them to the character.
/// </summary>
public class PlayerHead : MonoBehaviour
{
    public BallHolderController player;
}
