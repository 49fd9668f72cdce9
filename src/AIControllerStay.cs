/*
 * Holds the character still by zeroing its input direction every frame.
 */
using UnityEngine;

public class AIControllerStay : AIControllerRandomWalk
{
    public override void Update()
    {
        input.Direction = Vector2.zero;
    }
}
