/*
 * Each frame adds extra downward speed to the rigidbody. On the first collision with each object,
 * if the block has dropped more than 0.8 below its last resting height, it shakes the camera,
 * plays a sound and a heavy haptic, and records the new height. A 0.5 s cooldown then blocks
 * another impact.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingBlock : MonoBehaviour
{
    public Rigidbody rigid;
    public float gravity;

    float baseY;

    bool _hitCooldown;

    private List<GameObject> collisionObjects = new List<GameObject>();

    void Start()
    {
        baseY = rigid.position.y;
        _hitCooldown = false;
    }

    void Update()
    {
        // Velocity falls by gravityPower per second, on top of any physics gravity.
        rigid.velocity -= new Vector3(0, MSingleton<GameData>.Instance.config.gravityPower * Time.deltaTime, 0);
    }

   
    void OnCollisionEnter(Collision collision)
    {
        // The list is never cleared, so each GameObject can trigger an impact only once for the
        // block's lifetime.
        if (collisionObjects.Contains(collision.gameObject)) { return; }
        collisionObjects.Add(collision.gameObject); 
        
        if (!_hitCooldown)
        {
            // Example: with baseY at 5, a hit at 4.1 triggers the impact, and 4.1 becomes the new
            // baseY.
            if (rigid.position.y < baseY - 0.8f)
            {
                CameraShake.action.Shake(ShakeType.MovingBlock);
                MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.MovingHit);
                _hitCooldown = true;
                baseY = rigid.position.y;
                PribeNex.HapticManager.Impact(PribeNex.ImpactFeedback.Heavy);
                StartCoroutine("HitCooldown");
            }
        }
    }

    System.Collections.IEnumerator HitCooldown()
    {
        yield return new WaitForSeconds(0.5f);
        _hitCooldown = false;
    }
}
