/*
 * Shared enemy behaviour. Attack plays a bite sound and reports the hit to PlayerManager. GetHit
 * kills the enemy at most once by clearing isAlive. Activate and Deactivate only toggle the
 * isActivated flag, which subclasses check before moving or shooting.
 */
using UnityEngine;

public abstract class BaseEnemy : MonoBehaviour, IActivator
{
    [Header("[BaseEnemy]")]
    public E_EnemyType type;
    public bool isActivated;
    /// <summary>
    /// Defaults to false, so a subclass must set it to true, as EnemyBug and EnemyFlower do in
    /// Start; otherwise GetHit can never kill the enemy.
    /// </summary>
    public bool isAlive { get; set; }

    public virtual void Attack(Transform player)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Bite);
        MSingleton<PlayerManager>.Instance.OnAttacked();
    }

    public virtual bool GetHit()
    {
        // Any hit after the first returns false and does not run OnKilled again.
        if (isAlive)
        {
            isAlive = false;
            OnKilled();
            return true;
        }
        return false;
    }

    public virtual void OnKilled()
    {
        PribeNex.HapticManager.Impact(PribeNex.ImpactFeedback.Light);
        MSingleton<SoundManager>.Instance.PlaySfxSeqence(Sfx_Sequence.EnnemyKilled,0);
        Destroy(gameObject);
    }

    public virtual void Activate()
    {
        isActivated = true;
    }

    public virtual void Deactivate()
    {
        isActivated = false;
    }
}
