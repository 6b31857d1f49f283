/*
 * Drives the player's visual effects: showing or hiding the avatar, shadow and particles, the
 * trail that follows jumps and attacks, pooled effects for jumps, hits and ceiling bumps, and
 * camera shakes. It is a singleton, and StateMovement and MainTrigger call into it when gameplay
 * events happen. Awake looks up child and sibling objects by fixed paths, so the hierarchy must
 * match those names. Each frame Update raycasts downward to place the shadow and show or hide it.
 * The quality profile gates extras: glow particles are toggled only on High, and trail changes are
 * skipped entirely on Low.
 */
using System.Collections;
using PribeNex;
using UnityEngine;

public class PlayerFxController : MSingleton<PlayerFxController>
{
    public DizzyFx dizzyFx;
    public Transform shadow;
    public Animator shadowAnimator;
    public Transform[] jumpFxSpawnPoints;
    public LayerMask groundMask;
    public ParticleSystem swordFx;
    public ParticleSystem stars;
    private StateMovement _stateMovement;
    private Renderer _mainRenderer;
    private SpriteRenderer _shadowRenderer;
    /// <summary>
    /// Mirrors the animator's "visible" parameter so the parameter is only set when visibility
    /// changes.
    /// </summary>
    private bool isShadowVisible = true;
    private ParticleSystem _starLoopParticles;
    private ParticleSystem _glowParticles;
    private Transform _mainTrailContainer;
    public GameObject trailAPrefab;
    private GameObject _currentTrail;

    public override void Awake()
    {
        base.Awake();
        _stateMovement = GetComponent<StateMovement>();
        _mainRenderer = transform.Find("Avatar/SJ010").GetComponent<Renderer>();
        // The shadow is found under the parent, not under this object.
        _shadowRenderer = transform.parent.Find("PlayerShadow").GetComponent<SpriteRenderer>();
        _starLoopParticles = transform.Find("Fx_StarLoop").GetComponent<ParticleSystem>();
        _glowParticles = transform.Find("fxGlow").GetComponent<ParticleSystem>();
        _mainTrailContainer = transform.Find("Avatar/Trails/TrailA");
    }
    public void ShowPlayer()
    {
        _mainRenderer.enabled = true;
        _shadowRenderer.enabled = true;
        _starLoopParticles.Play();
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.High)
        {
            _glowParticles.gameObject.SetActive(true);
        }
    }
    public void HidePlayer()
    {
        _mainRenderer.enabled = false;
        _shadowRenderer.enabled = false;
        _starLoopParticles.Stop();
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.High)
        {
            _glowParticles.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Each call first detaches the current trail so it stays in the world where it was. A true
    /// value then spawns a new trail at the container's origin and turns star emission on, while
    /// false leaves the stars off. On the Low profile neither happens.
    /// </summary>
    public void EnableMainTrail(bool value)
    {
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.Low)
        {
            return;
        }
        stars.enableEmission = false;
        if (_currentTrail != null)
        {
            _currentTrail.transform.SetParent(null);
        }
        if (value)
        {
            _currentTrail = Instantiate(trailAPrefab, _mainTrailContainer);
            _currentTrail.transform.SetParent(_mainTrailContainer);
            _currentTrail.transform.localPosition = Vector3.zero;
            stars.enableEmission = true;
        }
    }
    public void StartMashroomJumpFx()
    {
        // Stopping before starting restarts the 0.6 second star burst, so an earlier run cannot
        // switch the stars off early.
        StopCoroutine("MashrumJumpFxDelayed");
        StartCoroutine("MashrumJumpFxDelayed");
    }
    private IEnumerator MashrumJumpFxDelayed()
    {
        stars.enableEmission = true;
        yield return new WaitForSeconds(0.6f);
        stars.enableEmission = false;
    }

    public void PlayDizzyFx()
    {
        dizzyFx.Play();
    }
    public void UpdateShadow()
    {
        // The ray starts 0.2 units above the player and is 1 unit long. The shadow therefore shows
        // only when ground on groundMask lies within 0.8 units below the player's position.
        Ray checkRay = new Ray(transform.position + new Vector3(0, 0.2f, 0), Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(checkRay, out hit, 1f, groundMask))
        {
            // Only the height comes from the hit; x follows the player and z stays at the shadow's
            // own depth.
            shadow.transform.position = new Vector3(transform.position.x, hit.point.y, shadow.position.z);
            if (!isShadowVisible)
            {
                shadowAnimator.SetBool("visible", true);
                isShadowVisible = true;
            }
        }
        else
        {
            if (isShadowVisible)
            {
                shadowAnimator.SetBool("visible", false);
                isShadowVisible = false;
            }
        }
    }

    public void FxPlayerHitsTheGround()
    {
        Puller.Instance.GetObject(FxType.hitGroundBats, transform.position + new Vector3(0f, 0, -0.5f), Quaternion.identity);
        CameraShake.action.Shake(ShakeType.hitTheGround);
    }
    public void SpawnHitCelingFx(Vector3 pos)
    {
        Puller.Instance.GetObject(FxType.hitCellingFx, pos, Quaternion.identity);
        CameraShake.action.Shake(ShakeType.hitTheCeling);

    }
    public void FxStartAttack()
    {
        // Stopping first means a new attack restarts the two-step sequence: one sword particle now
        // and one 0.2 seconds later.
        FxStopAttack();
        StartCoroutine("AttackFxCorutine");
    }
    public void FxStopAttack()
    {
        StopCoroutine("AttackFxCorutine");
    }
    IEnumerator AttackFxCorutine()
    {
        swordFx.Emit(1);
        yield return new WaitForSeconds(0.2f);
        swordFx.Emit(1);
    }
    public void FxJump(int id)
    {
        // id picks the spawn point for the short effect, while the long effect always uses index
        // 2, so the array needs at least three points. StateMovement passes 1 when facing right
        // and 0 otherwise.
        Puller.Instance.GetObject(FxType.jumpFx, jumpFxSpawnPoints[id].position, Quaternion.identity);
        var longJumpFx = Puller.Instance.GetObject(FxType.jumpLongFx, jumpFxSpawnPoints[2].position, Quaternion.identity);
        if (longJumpFx != null)
        {
            // Aims the long effect at a point 2 units up and one unit along the facing direction,
            // for example (1, 2) from the player when xDirection is 1.
            longJumpFx.transform.LookAt(transform.position + new Vector3(_stateMovement.xDirection, 2f));
        }
    }

    public void FxJumpStart()
    {
        Puller.Instance.GetObject(FxType.jumpStartFx, jumpFxSpawnPoints[2].position, Quaternion.identity);
        var longJumpFx = Puller.Instance.GetObject(FxType.jumpLongFx, jumpFxSpawnPoints[2].position, Quaternion.identity);
        if (longJumpFx != null)
        {
            longJumpFx.transform.LookAt(transform.position + new Vector3(_stateMovement.xDirection, 2f));
        }
    }
    public void FxOnJumpDone()
    {
        Puller.Instance.GetObject(FxType.jumpStartFx, jumpFxSpawnPoints[2].position, Quaternion.identity);
    }
    public void FxOnFallDown()
    {
        Puller.Instance.GetObject(FxType.jumpStartFx, jumpFxSpawnPoints[2].position, Quaternion.identity);
    }
    public void EnableFootSerps(bool enabled)
    {
    }
    public void SpawnGetHitFx()
    {
        // The splash is offset 2 units toward negative z from the player.
        Puller.Instance.GetObject(FxType.bloodSplashFx, transform.position + new Vector3(0f, 0, -2), Quaternion.identity);
    }

    private void Update()
    {
        UpdateShadow();
    }

}
