/*
 * Rigidbody character that moves from an ISnowBallInput direction and rolls a held snowball that
 * grows with movement. The snowball can be shot at others. The character reacts to snowball hits
 * and falls into dead areas, spending lives on a rescue flight or dying and crediting the last
 * hitter with a kill. Physics work runs only when external code calls _FixedUpdate. New balls come
 * from a coroutine that waits for a delay and for the character to stand on ground. StateManager
 * phases reset the per-round state on countdown and clear the ball when going back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using HyperCasual;
using DG.Tweening;

[RequireComponent(typeof(Rigidbody))]
public class BallHolderController : MonoBehaviour
{
    [SerializeField] private float MoveSensitivity = 1.0f;
    [SerializeField] private float RotateSensitivity = 1.0f;
    /// <summary>
    /// This is the uniform scale that initAttitude restores.
    /// </summary>
    [SerializeField] private float DefScale = 1.0f;

    private PlayerHead playerHead;
    public string PlayerName { get; set; }

    [SerializeField] private SnowBall snowBallPrefab = null;
    [SerializeField] private GameObject snowBallHoldPos = null;
    /// <summary>
    /// This is read every physics step for the movement direction.
    /// </summary>
    [SerializeField] private ISnowBallInput input;
    public int Rank { get; set; }

    public bool isDead { get; private set; }
    public int killCount { get; private set; }

    /// <summary>
    /// Each fall into a dead area while this is above zero costs one life and triggers a rescue
    /// instead of death.
    /// </summary>
    public int LifeCount { get; set; }

    /// <summary>保持している雪玉。持ってないときはnull</summary>
    public SnowBall heldBall { get; private set; }

    /// <summary>最後に自分の雪玉を当てたキャラクター。</summary>
    public BallHolderController lastBlowPlayer { get; private set; }

    public event Action OnDead;
    public event Action<Vector3> OnJumping;
    public event Action OnLanding;
    public event Action<int> OnKillPlayer;

    public event Action OnHitSnowballToSnowball;
    public event Action OnHitSnowballToPlayer;

    [SerializeField] private RescueArm RescueObject;
    private Rigidbody rigid;
    /// <summary>
    /// This blocks input-driven movement while the rescue tween carries the character.
    /// </summary>
    private bool isRescued = false;
    private int onGroundConditionLayerMask;
    private bool isStanding = true;
    
    private void Start()
    {
        playerHead = GetComponentInChildren<PlayerHead>();
        if(playerHead != null)
        {
            playerHead.player = this;
        }
        
        rigid = GetComponent<Rigidbody>();

        onGroundConditionLayerMask = LayerMask.GetMask(new string[] { "FieldCollider" });

        // Dead, kill and last-hitter state are reset when each countdown starts.
        StateManager.CountDown.OnStart.Subscribe(_ =>
        {
            Init();
        }).AddTo(this);
        // The victim invokes this on its last hitter with its own kill count. The hitter grows by
        // 0.5 scale per victim kill plus one. For example, a victim with 2 kills adds 1.5 scale
        // over 0.3 s.
        OnKillPlayer += (int enemyKillCount) =>
        {
            killCount += 1;
            enemyKillCount += 1;
            transform.DOScale(transform.localScale.x + (enemyKillCount * 0.5f), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                transform.position += new Vector3(0, 0.01f, 0);
            });
        };

        StateManager.Back.OnStart.Subscribe(_ =>
        {
            try
            {
                // An inactive held ball is left referenced. Only an active one goes back to the
                // pool.
                if (heldBall != null && heldBall.gameObject.activeSelf)
                {
                    PoolManager.Instance.snowballPool.Return(heldBall);
                    heldBall = null;
                }
                if (!isDead && snowballMakingReserve != null)
                {
                    // Only the most recently started ball-making coroutine is stopped, and
                    // exceptions from this cleanup are swallowed.
                    StopCoroutine(snowballMakingReserve);
                }
            }
            catch (Exception) { }
        }).AddTo(this);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("DeadArea"))
        {
            Debug.Log(other.gameObject);
            if (!isDead) 
            {
                Debug.Log("---------------------------------");

                Debug.Log($"{LifeCount},{isDead.ToString()}, lastBlowPlayer:{lastBlowPlayer}, onDead:{OnDead}");
            }
            else
            {
                // Already dead characters ignore further dead-area contacts.
                return;
            }
            MonoBehaviour.print("Dead");
            if(LifeCount > 0)
            {
                LifeCount--;
                isRescued = true;
                // The Rigidbody is made kinematic so the tweens move it without physics
                // interfering. After a 0.3 s delay, the character is carried to X and Z of 0 and a
                // height of 4 over 2 s.
                rigid.isKinematic = true;
                transform.DOMoveX(0.0f, 2.0f).SetEase(Ease.InOutQuint).SetDelay(0.3f);
                transform.DOMoveZ(0.0f, 2.0f).SetEase(Ease.InOutQuint).SetDelay(0.3f);
                transform.DOMoveY(4.0f, 2.0f).SetEase(Ease.OutQuad).SetDelay(0.3f).OnComplete(() => 
                {
                    rigid.isKinematic = false;
                    isRescued = false;
                    RescueObject.Bye();
                });
                RescueObject.Rescue();
            }
            else
            {
                if (lastBlowPlayer != null)
                {
                    // The kill goes to the last hitter, and this character's kill count is what
                    // sizes that hitter's growth.
                    lastBlowPlayer.OnKillPlayer?.Invoke(killCount);
                }
                isDead = true;
                OnDead?.Invoke();
            }
        }
        if (other.gameObject.CompareTag("Player"))
        {
            var repulsion = transform.position - other.transform.position;
            // The push is proportional to the offset between the two centres, so it is stronger
            // the farther apart they are when the trigger fires.
            rigid.AddForce(repulsion * 100, ForceMode.Acceleration);
        }
    }

    public void _FixedUpdate()
    {
        // Ground status is updated before movement, so a landing can queue a new ball in the same
        // step.
        UpdateStatus();
        UpdatePosition();
    }

    /// <summary>雪玉を最小サイズで作る</summary>
    public void SetSnowBall()
    {
        // A size of 0.6 equals the cut-off in CanShoot.
        MakeSnowBall(0.6f);
    }

    public void initAttitude()
    {
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.Euler(0, 135, 0);
        transform.localScale = Vector3.one * DefScale;
    }

    /// <summary>雪玉が発射できるサイズに達していないかを返す</summary>
    public bool CanShoot()
    {
        // This is true when there is no ball or the ball is under 0.6, and Shoot returns early in
        // that case.
        return (heldBall?.Size ?? 0) < 0.6f;
    }

    /// <summary>雪玉を発射する</summary>
    public void Shoot()
    {
        if (CanShoot())
        {
            return;
        }

        ShootSnowBall();
        // A replacement ball is queued after the default 0.5 s delay, and it appears only once the
        // character is standing.
        MakeSnowBall();
    }

    void Init()
    {
        isStanding = true;
        isDead = false;
        killCount = 0;
        lastBlowPlayer = null;
    }

    void UpdateStatus()
    {
        // The ray starts 0.1 above the pivot and reaches 0.2 down, so ground up to 0.1 below the
        // feet counts as standing.
        bool curStanding = Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, 0.2f, onGroundConditionLayerMask);

        // 接地してる
        if (curStanding && !isStanding)
        {
            OnLanding?.Invoke();
            if (heldBall == null)
            {
                MakeSnowBall();
            }
        }
        isStanding = curStanding;
    }

    void UpdatePosition()
    {
        if(isRescued == true)
        {
            return;
        }
        float speedFactor = 2;
        if(heldBall != null)
        {
            // Without a ball the factor is 2. With a ball it is 1 + 0.2/(0.2 + size), for example
            // 1.25 at size 0.6 and 1.1 at size 1.8, so a larger ball slows the character.
            speedFactor = 0.2f / (0.2f + heldBall.Size) + 1;
        }

        Vector3 dir = input.Direction;
        // Squaring the x and z magnitude while keeping the sign softens small inputs.
        dir.x = Mathf.Abs(dir.x) * dir.x;
        dir.z = Mathf.Abs(dir.z) * dir.z;

        if (dir.magnitude > 0)
        {
            // Vector3.Slerp clamps RotateSensitivity to 0–1. At 1, the character turns straight to
            // the input direction.
            Vector3 forward = Vector3.Slerp(transform.forward, dir, RotateSensitivity);

            Quaternion rot = Quaternion.LookRotation(forward, Vector3.up);
            rigid.MoveRotation(rot);

            var pos = transform.position;
            // The step is scaled by ((scale − 1) × 0.2 + 1), so a character at scale 2 moves 1.2
            // times as far. The step is not normalized, so the input magnitude also affects speed.
            rigid.MovePosition(rigid.position + speedFactor * MoveSensitivity * forward * ((transform.localScale.x - 1) * 0.2f + 1));
            if (heldBall != null)
            {
                pos = rigid.position - pos;
                // The ball's size update uses the difference between rigid.position and the
                // pre-move transform position, multiplied by ((scale − 1) × 0.5 + 1). At scale 3
                // that multiplier is 2.
                heldBall.UpdateSize(pos.magnitude * ((transform.localScale.x - 1) * 0.5f + 1));
            }

        }

    }

    void MakeSnowBall(float size = 0, float delayTime = 0.5f)
    {
        snowballMakingReserve = StartCoroutine(_MakeSnowBall(size, delayTime));
    }

    /// <summary>
    /// A new call overwrites this reference, so the Back cleanup can stop only the latest
    /// coroutine.
    /// </summary>
    Coroutine snowballMakingReserve = null;
    IEnumerator _MakeSnowBall(float size, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        yield return new WaitUntil(() => isStanding);

        // Several pending coroutines can overlap, and this check keeps only the first to finish
        // from creating a ball.
        if (heldBall != null) { yield break; }
        // No ball is created while on the title, skin or settings screens.
        if (SingletonMonoBehaviour<StateManager>.Instance.NowStateIs(StateManager.Title)) { yield break; }
        if (SingletonMonoBehaviour<StateManager>.Instance.NowStateIs(StateManager.SkinUI)) { yield break; }
        if (SingletonMonoBehaviour<StateManager>.Instance.NowStateIs(StateManager.SettingUI)) { yield break; }

        heldBall = PoolManager.Instance.snowballPool.Rent();
        heldBall.Init(this, snowBallHoldPos.transform, size);
        // A held ball grows at 0.2, while a shot ball is switched to 0.3.
        heldBall.SizeUpRatio = 0.2f;
    }

    void ShootSnowBall()
    {
        // During the countdown nothing is fired. Shoot's follow-up ball request then stops because
        // a ball is still held.
        if (SingletonMonoBehaviour<StateManager>.Instance.NowStateIs(StateManager.CountDown))
        {
            return;
        }

        if (heldBall == null) { return; }

        heldBall.AccelDirection = transform.forward.normalized;
        heldBall.GetComponent<Rigidbody>().useGravity = true;
        heldBall.SizeUpRatio = 0.3f;
        // Clearing the anchor and the reference releases the ball. From then on it moves on its
        // own from the acceleration direction and gravity.
        heldBall.HolderAnchor = null;
        heldBall = null;
    }

    public void OnDestroyOwnsBall(SnowBall destroyedBall)
    {
        if (heldBall == null) { return; }
        // Only the loss of the ball currently held triggers a replacement.
        if (heldBall != destroyedBall) { return; }

        heldBall = null;
        MakeSnowBall();
    }

    public void OnHitByPlayer(Vector3 shotDir, BallHolderController blowPlayer)
    {
        Hit(shotDir);
        PoolManager.Instance.blowEffectPool.Rent().Play(1.6f, PoolManager.Instance.blowEffectPool, transform);

        // The last hitter is remembered so that a later death credits them with the kill.
        lastBlowPlayer = blowPlayer;
    }

    public void Hit(Vector3 shotDir)
    {
        rigid.AddForce(shotDir, ForceMode.Acceleration);
    }

    public void OnHitBySnowBall(Vector3 shotDir, float snowballSize, BallHolderController blowPlayer)
    {
        // Balls smaller than 40% of this character's scale have no effect. At scale 2, a ball must
        // be at least 0.8.
        if (snowballSize < transform.localScale.x * 0.4f)
        {
            return;
        }

        rigid.AddForce(shotDir, ForceMode.Acceleration);
        OnJumping?.Invoke(shotDir);

        PoolManager.Instance.blowEffectPool.Rent().Play(1.6f, PoolManager.Instance.blowEffectPool, transform);

        // A hit smashes any held ball, and a new one is requested after a longer 1.5 s delay.
        if (heldBall != null)
        {
            var tmp = heldBall;
            heldBall = null;
            tmp.Crash();
            MakeSnowBall(delayTime: 1.5f);
        }
        lastBlowPlayer = blowPlayer;
    }

    public void Destroy()
    {
        // This calls UnityEngine.Object.Destroy on the whole GameObject, not on this component.
        Destroy(this.gameObject);
    }

    public void HitSnowballToSnowball()
    {
        OnHitSnowballToSnowball?.Invoke();
    }

    public void HitSnowballToEnemy()
    {
        OnHitSnowballToPlayer?.Invoke();
    }
}
