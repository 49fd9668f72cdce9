using UnityEngine;

/// <summary>
/// Source of a character's movement direction, read by BallHolderController each physics step.
/// </summary>
public class ISnowBallInput : MonoBehaviour
{
    public Vector3 Direction { get; protected set; }
}
