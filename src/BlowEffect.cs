using System.Collections;
using UnityEngine;
using UniRx.Toolkit;

/// <summary>
/// The blow shown where a character is hit; it goes back to its pool once played.
/// </summary>
public class BlowEffect : MonoBehaviour
{
    public void Play(float seconds, ObjectPool<BlowEffect> pool, Transform target)
    {
        transform.position = target.position;
        StartCoroutine(ReturnAfter(seconds, pool));
    }

    IEnumerator ReturnAfter(float seconds, ObjectPool<BlowEffect> pool)
    {
        yield return new WaitForSeconds(seconds);
        pool.Return(this);
    }
}
