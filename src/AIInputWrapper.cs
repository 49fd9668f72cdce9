/*
 * Input source for AI characters. It picks an AI controller, feeds it this wrapper, and steps it
 * once per frame.
 */
using UnityEngine;

public class AIInputWrapper : ISnowBallInput
{
    public enum AiType
    {
        Random,
        Stay,
        RandomWalk,
        AttackPlayer
    }
    private int layerMask;
    AIControllerRandomWalk ai;
    BallHolderController character;

    /// <summary>
    /// This re-exposes the base Direction so the AI controllers can set the movement input.
    /// </summary>
    public new Vector3 Direction { get => base.Direction; set => base.Direction = value; }

    private void Start()
    {
        character = GetComponent<BallHolderController>();
        // Ground probes in the controllers only hit the FieldCollider layer.
        layerMask = LayerMask.GetMask(new string[] { "FieldCollider" });
        ChangeAI();
    }

    private void Update()
    {
        ai.Update();
    }

    public void ChangeAI(AiType type = AiType.Random)
    {
        if(type == AiType.Random)
        {
            // Random.Range with integers excludes its upper bound, so this gives 2 or 3:
            // RandomWalk or AttackPlayer, never Stay.
            type = (AiType)Random.Range(2, 4);
        }

        switch(type)
        {
            case AiType.Stay:
                ai = new AIControllerStay();
                break;
            case AiType.RandomWalk:
                ai = new AIControllerRandomWalk();
                break;
            case AiType.AttackPlayer:
                ai = new AIControllerAttackPlayer();
                break;
        }

        // Each new controller starts with a fresh timer and a random first interval.
        ai.Init(this, character, layerMask);
    }
}
