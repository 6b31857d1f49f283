/*
 * A stationary shooting enemy. While activated, a repeating Shoot crossfades to "shoot" and then
 * queues "idle". SpawnProjectile plays the spawn sound and creates a projectile at the spawn
 * point. Attack turns the enemy toward the player, stops the shooting cycle and plays "attack01".
 * On death the base class destroys it, and this class adds blood effects and, on high quality, a
 * slash.
 */
using UnityEngine;

public class EnemyFlower : BaseEnemy
{
    private Animation _animation;

    public GameObject[] groundBloodSplaters;
    public ParticleSystem shootFx;

    public GameObject projectile;
    public Transform projectileSpawnPoint;
    public AudioSource spawnSource;

    // Use this for initialization
    void Awake()
    {
        _animation = GetComponent<Animation>();
        // "attack01" always plays at 1.5x speed.
        _animation["attack01"].speed = 1.5f;
    }

    public void Start()
    {
        isAlive = true;
    }

    public override void Activate()
    {
        base.Activate();
        // Cancelling first means a second Activate cannot start a second repeating invoke on top
        // of the first.
        CancelInvoke("Shoot"); //to be sure
        // The first shot comes after a random delay between flowerInitDelay and 1 s, then repeats
        // every flowerCooldown.
        InvokeRepeating("Shoot", UnityEngine.Random.Range(MSingleton<GameData>.Instance.config.flowerInitDelay, 1f), MSingleton<GameData>.Instance.config.flowerCooldown);
    }

    public override void Deactivate()
    {
        base.Deactivate();
        CancelInvoke("Shoot");
    }

    private void Shoot()
    {
        if (isActivated)
        {
            _animation.CrossFade("shoot");
            _animation.CrossFadeQueued("idle");
        }
    }

    public void SpawnProjectile()
    {
        spawnSource.Play();
        // The projectile takes the spawn point's rotation. EnemyFlowerProjectile moves it along
        // that forward axis.
        Instantiate(projectile, projectileSpawnPoint.position, projectileSpawnPoint.rotation);
    }

    public override void Attack(Transform player)
    {
        base.Attack(player);
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Burp);

        float playerX = player.position.x;

        if (playerX > transform.position.x)
        {
            // 90 degrees faces +x and -90 degrees faces -x, the same convention as EnemyBug.
            transform.eulerAngles = new Vector3(0, 90f, 0);
        }
        else if (playerX <= transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, -90f, 0);
        }

        // After an attack, shooting stays off until Activate runs again.
        CancelInvoke("Shoot");
        _animation.Play("attack01");
        _animation.CrossFadeQueued("idle");
    }

    public override void OnKilled()
    {
        base.OnKilled();
        Vector3 pos = transform.position;
        GameObject groundBlood = groundBloodSplaters[UnityEngine.Random.Range(0, groundBloodSplaters.Length)];
        GameObject.Instantiate(groundBlood, pos + Vector3.forward, Quaternion.identity);

        Debug.Log("TO DO - screen blood");

        if (MSingleton<DeviceData>.Instance.QualityProfile == E_QualutyProfile.High)
        {
            Destroy(Instantiate(MSingleton<GameData>.Instance.config.FX_Slash, pos + new Vector3(0f, 1f, -2f), Quaternion.identity), 1f);
        }
        MSingleton<Puller>.Instance.GetObject(FxType.bloodSplashFx, pos + new Vector3(0f, 0f, -2f), Quaternion.identity);
        MSingleton<Puller>.Instance.GetObject(FxType.bloodFountainFx, pos, Quaternion.identity);

    }
}
