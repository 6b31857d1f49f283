/*
 * Once a Collector calls OnCollected, the item glides each frame toward that collector's
 * transform. When it is close enough, it reports its type and collector to PlayerManager, spawns
 * its pooled destroy effect and destroys itself.
 */
using UnityEngine;

public class CollectableItem : MonoBehaviour
{
    public CollectableItemType type;
    public FxType destroyFx;

    private Transform target;
    private bool isActivated;
    private Collector.CollectorType _collectorType;

    public void OnCollected(Transform target,Collector.CollectorType collector)
    {
        // Only the first collector counts. Later calls while the item is already flying are
        // ignored.
        if(!isActivated)
        {
            _collectorType = collector;
            this.target = target;
            isActivated = true;
        }
    }

    private void Update()
    {
        if(isActivated)
        {
            Vector3 pos = transform.position;
            Vector3 targetPos = target.position;

            // Each frame covers a fraction of the remaining gap, speed times delta, so the item
            // never quite arrives; the distance check ends the flight. For example, a speed of 10
            // at 0.016 s per frame closes 16% of the gap.
            pos = Vector3.Lerp(pos, targetPos,MSingleton<GameData>.Instance.config.gemLerpSpeed*Time.smoothDeltaTime);

            if(Vector3.Distance(pos,targetPos) < MSingleton<GameData>.Instance.config.gemMinDestroyDistance)
            {
                MSingleton<PlayerManager>.Instance.Collect(type, _collectorType);
                MSingleton<Puller>.Instance.GetObject(destroyFx, pos, Quaternion.identity);
                Destroy(gameObject);
            }

            transform.position = pos;
        }
    }
}
