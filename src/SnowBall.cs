using UnityEngine;

/// <summary>
/// A snowball from the pool. Held, it stays at its holder's anchor; thrown, it is pushed along
/// AccelDirection, grows with the distance it rolls, and breaks on a character, another
/// character's ball or the dead area.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class SnowBall : MonoBehaviour
{
    [SerializeField] private float AccelPower = 40.0f;
    [SerializeField] private float HitPower = 500.0f;

    public float Size { get; private set; }
    public float SizeUpRatio { get; set; }
    public Vector3 AccelDirection { get; set; }
    /// <summary>Where the held ball stays; null once thrown.</summary>
    public Transform HolderAnchor { get; set; }

    private BallHolderController holder;
    private Rigidbody rigid;
    private Vector3 lastPosition;

    public void Init(BallHolderController holder, Transform anchor, float size)
    {
        this.holder = holder;
        HolderAnchor = anchor;
        AccelDirection = Vector3.zero;
        rigid = GetComponent<Rigidbody>();
        rigid.useGravity = false;
        rigid.velocity = Vector3.zero;
        rigid.position = anchor.position;
        lastPosition = anchor.position;
        Size = size;
        UpdateSize(0);
    }

    public void UpdateSize(float distance)
    {
        Size += distance * SizeUpRatio;
        transform.localScale = Vector3.one * Size;
    }

    /// <summary>Back to the pool, then the holder is told, which replaces it if it was held.</summary>
    public void Crash()
    {
        PoolManager.Instance.snowballPool.Return(this);
        holder.OnDestroyOwnsBall(this);
    }

    private void FixedUpdate()
    {
        if (HolderAnchor != null)
        {
            rigid.position = HolderAnchor.position;
        }
        else
        {
            UpdateSize((rigid.position - lastPosition).magnitude);
            rigid.AddForce(AccelDirection * AccelPower, ForceMode.Acceleration);
        }
        lastPosition = rigid.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (HolderAnchor != null)
        {
            return;
        }
        if (other.gameObject.CompareTag("DeadArea"))
        {
            Crash();
            return;
        }
        var head = other.GetComponent<PlayerHead>();
        if (head != null && head.player != holder)
        {
            // The push grows with the ball's size.
            head.player.OnHitBySnowBall(AccelDirection * Size * HitPower, Size, holder);
            holder.HitSnowballToEnemy();
            Crash();
            return;
        }
        var ball = other.GetComponent<SnowBall>();
        if (ball != null && ball.holder != holder)
        {
            holder.HitSnowballToSnowball();
            ball.Crash();
            Crash();
        }
    }
}
