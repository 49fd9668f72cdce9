using UnityEngine;
using UniRx.Toolkit;
using HyperCasual;

/// <summary>
/// Pools of snowballs and blow effects, each making instances of its prefab.
/// </summary>
public class PoolManager : SingletonMonoBehaviour<PoolManager>
{
    [SerializeField] private SnowBall snowballPrefab = null;
    [SerializeField] private BlowEffect blowEffectPrefab = null;

    public ObjectPool<SnowBall> snowballPool { get; private set; }
    public ObjectPool<BlowEffect> blowEffectPool { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        snowballPool = new PrefabPool<SnowBall>(snowballPrefab);
        blowEffectPool = new PrefabPool<BlowEffect>(blowEffectPrefab);
    }

    private class PrefabPool<T> : ObjectPool<T> where T : Component
    {
        private readonly T prefab;

        public PrefabPool(T prefab)
        {
            this.prefab = prefab;
        }

        protected override T CreateInstance()
        {
            return Instantiate(prefab, null, false);
        }
    }
}
