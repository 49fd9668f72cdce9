/*
 * Base AI controller that writes a movement direction into an AIInputWrapper. A timer decides when
 * to pick a new random heading and when to consider shooting. Every frame it casts downward rays
 * ahead of the character and steers away from edges where no ground is found. Subclasses override
 * the decision and shooting steps but share the timer and the edge avoidance.
 */
using UnityEngine;

public class AIControllerRandomWalk
{
    protected AIInputWrapper input;
    /// <summary>
    /// Accumulated seconds since the last decision. AvoidFalling resets it so that an edge turn is
    /// held for a full interval.
    /// </summary>
    protected float timer;
    protected BallHolderController character;
    /// <summary>
    /// Physics layer mask used by the ground probes. AIInputWrapper passes the FieldCollider layer.
    /// </summary>
    private int layerMask;

    public float UpdateIntervalTime { get; set; } = 2.0f;

    /// <summary>
    /// A 5-degree yaw, either way, is applied per frame when only one side probe finds ground.
    /// </summary>
    private readonly Quaternion leftTurn = Quaternion.Euler(0, -5, 0);
    private readonly Quaternion rightTurn = Quaternion.Euler(0, 5, 0);

    public virtual void Init(AIInputWrapper input, BallHolderController character, int layerMask)
    {
        this.input = input;
        this.character = character;
        this.layerMask = layerMask;
        UpdateIntervalTime = Random.Range(1.0f, 2.5f);
    }

    public virtual void Update()
    {
        // Subtracting the interval instead of zeroing keeps the leftover time. For example, with a
        // 2.0 s interval and a timer of 2.05, the next cycle starts at 0.05.
        timer += Time.deltaTime;
        if (timer >= UpdateIntervalTime)
        {
            timer -= UpdateIntervalTime;
            // The status step runs before shooting, so a subclass's ThoughtShooting can override
            // the interval that UpdateAiStatus just set.
            UpdateAiStatus();
            ThoughtShooting();
        }
        // Edge avoidance runs every frame, not only on decision ticks.
        AvoidFalling();
    }

    protected virtual void UpdateAiStatus()
    {
        UpdateIntervalTime = Random.Range(0.7f, 2.5f);
        // The heading is a random XZ unit vector scaled to a strength between 0.2 and 1.0.
        input.Direction = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f)).normalized * Random.Range(0.2f, 1.0f);

    }

    protected void AvoidFalling()
    {
        // With zero input the character is not moving, so there is no edge to check.
        if (input.Direction.magnitude <= 0)
        {
            return;
        }

        Vector3 moveDir = input.Direction.normalized;
        // The probe base sits 0.5 above the character and 2 units along the move direction. The
        // side probes use the character's own right vector, not the move direction.
        Vector3 charfacingRayOrigin = input.transform.position + Vector3.up * 0.5f + moveDir * 2;

        // Each near probe checks for ground within 1 unit below a point 5 units ahead, or 3 units
        // to either side.
        bool charFacingFrontRaycast = Physics.Raycast(charfacingRayOrigin + moveDir * 3, Vector3.down, out RaycastHit hit, 1, layerMask);

        bool charFacingLeftRaycast = Physics.Raycast(charfacingRayOrigin - input.transform.right * 3, Vector3.down, out hit, 1, layerMask);

        bool charFacingRightRaycast = Physics.Raycast(charfacingRayOrigin + input.transform.right * 3, Vector3.down, out hit, 1, layerMask);

        // No ground is found near ahead, so a farther set of probes is tried: 7 units ahead of the
        // base, with 10-unit rays and 6-unit side offsets.
        if (!charFacingFrontRaycast && !charFacingLeftRaycast && !charFacingRightRaycast)
        {
            charfacingRayOrigin += moveDir * 5;

            bool charFacingFrontRaycast2 = Physics.Raycast(charfacingRayOrigin + moveDir * 3, Vector3.down, out hit, 10, layerMask);

            bool charFacingLeftRaycast2 = Physics.Raycast(charfacingRayOrigin - input.transform.right * 6, Vector3.down, out hit, 10, layerMask);

            bool charFacingRightRaycast2 = Physics.Raycast(charfacingRayOrigin + input.transform.right * 6, Vector3.down, out hit, 10, layerMask);

            if (!charFacingFrontRaycast2 && !charFacingLeftRaycast2 && !charFacingRightRaycast2)
            {
                // Nothing is found far away either, so the heading turns 90 degrees of yaw.
                input.Direction = Quaternion.Euler(0, 90, 0) * input.Direction;
            }
            else if (charFacingLeftRaycast2 ^ charFacingRightRaycast2)
            {
                if (charFacingLeftRaycast2)
                {
                    input.Direction = leftTurn * input.Direction;
                }
                if (charFacingRightRaycast2)
                {
                    input.Direction = rightTurn * input.Direction;
                }
            }
        }
        else
        {
            if (!charFacingFrontRaycast)
            {
                var turnLeft = Random.value < 0.5f;
                // Swapping X and Z with one sign flipped rotates the heading 90 degrees in the XZ
                // plane. For example, (0,0,1) becomes (-1,0,0) when turning left.
                input.Direction = new Vector3((turnLeft ? -1 : 1) * input.Direction.z, input.Direction.y, (turnLeft ? 1 : -1) * input.Direction.x);
                // Resetting the timer keeps the new heading from being replaced by a random one
                // right away.
                timer = 0;
            }

            // When exactly one near side probe hits, the heading turns 5 degrees toward the side
            // that has ground.
            if (charFacingLeftRaycast ^ charFacingRightRaycast)
            {
                if (!charFacingLeftRaycast)
                {
                    input.Direction = rightTurn * input.Direction;
                }
                else
                {
                    input.Direction = leftTurn * input.Direction;
                }
            }
        }

        // These lines show the probe points in the Scene view. After the far branch the base has
        // moved 5 units further, so they mark the shifted points.
        Debug.DrawLine(charfacingRayOrigin + moveDir * 3, charfacingRayOrigin + moveDir * 3 + Vector3.down, Color.red);

        Debug.DrawLine(charfacingRayOrigin - input.transform.right * 3, charfacingRayOrigin - input.transform.right * 3 + Vector3.down, Color.red);

        Debug.DrawLine(charfacingRayOrigin + input.transform.right * 3, charfacingRayOrigin + input.transform.right * 3 + Vector3.down, Color.red);
    }


    protected virtual void ThoughtShooting()
    {
        var ball = character.heldBall;
        if (ball == null)
        {
            return;
        }

        // Larger balls fire more often. A ball of size 2.0 fires for draws under 2.0, about 67% of
        // the time. Sizes above 2.5 always fire, and sizes of 1.0 or less never do.
        if (ball.Size > Random.Range(1.0f, 2.5f))
        {
            character.Shoot();
        }
    }

}
