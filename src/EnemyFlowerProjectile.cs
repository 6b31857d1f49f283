/*
 * Moves forward every frame at flowerProjectileSpeed. On any trigger contact it hurts the player
 * if the other collider is tagged Player, then spawns a 1 s impact effect and destroys itself.
 */
using UnityEngine;

public class EnemyFlowerProjectile : MonoBehaviour
{
    void Update()
    {
        // The target is only one unit ahead, so MoveTowards caps movement at one unit per frame
        // whatever the speed.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.forward, MSingleton<GameData>.Instance.config.flowerProjectileSpeed * Time.deltaTime);
    }


    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            MSingleton<PlayerManager>.Instance.OnAttacked();
        }
        Destroy(Instantiate(MSingleton<GameData>.Instance.config.FX_flowerProjectileOnDestroy,transform.position,transform.rotation),1f);
        Destroy(gameObject);
    }
}
