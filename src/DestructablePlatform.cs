/*
 * DestroyObject plays the crack sound and the pooled break effect. If the loot is GEM_50 it spawns
 * a small diamond half a unit above, then destroys the platform.
 */
using UnityEngine;

public class DestructablePlatform : MonoBehaviour
{
    public CollectableItemType _collectableItem;

    public void DestroyObject()
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Crack);
        MSingleton<Puller>.Instance.GetObject(FxType.destroyPlatform, transform.position, Quaternion.identity);

        //overriding loot
        if (_collectableItem == CollectableItemType.GEM_50)
        {
            // Other loot types spawn nothing here.
            Instantiate(MSingleton<GameData>.Instance.config.diamond_small, transform.position + new Vector3(0f, 0.5f, 0f), transform.rotation);
        }
        Destroy(gameObject);
    }
}
