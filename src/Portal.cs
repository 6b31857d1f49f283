/*
 * Moves the player from this portal to its linked one, spending a key from SesionStats if the
 * portal is locked. Teleport raises PortalEnter and fades the screen in. While the screen is
 * covered, it moves the player, pet and camera to the link, then fades out and raises PortalExit.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    public Portal link;
    public float optimalCameraY;

    public bool ignorePlayer = false;
    public bool isLocked = false;

    public ParticleSystem particleA;
    public ParticleSystem particleB;
    public ParticleSystem particleC;

    public SpriteRenderer groundGlow;

    public SpriteRenderer lockedIcon;

    public Animator anim;

    public void Start()
    {
        if (isLocked)
        {
            lockedIcon.enabled = true;
        }
    }

    /// <summary>
    /// Keeps each color's RGB and drops alpha to 0.15, dimming the three particle systems and the
    /// ground glow.
    /// </summary>
    private void MarkAsDisabled()
    {
        particleA.startColor = new Color(particleA.startColor.r, particleA.startColor.g, particleA.startColor.b,
            0.15f);
        particleB.startColor = new Color(particleB.startColor.r, particleB.startColor.g, particleB.startColor.b,
            0.15f);
        particleC.startColor = new Color(particleC.startColor.r, particleC.startColor.g, particleC.startColor.b,
            0.15f);
        groundGlow.color = new Color(groundGlow.color.r, groundGlow.color.g, groundGlow.color.b, 0.15f);
    }

    public void Teleport(Transform player)
    {
        if (link == null)
        {
            return;
        }

        // The portal the player came from sets this flag, so the first Teleport call here after
        // arriving is used up and does not send the player straight back.
        if (ignorePlayer)
        {
            ignorePlayer = false;
            return;
        }

        if (isLocked)
        {
            // UseKey spends a key only if one is left; with none, the portal stays locked and
            // plays its refusal animation and sound.
            var success = MSingleton<SesionStats>.Instance.UseKey();
            if (!success)
            {
                anim.SetTrigger("CantGetIn");
                MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PortalDisabled);
                return;
            }
        }

        // Once entered, the portal stays unlocked, so later uses need no key.
        lockedIcon.enabled = false;
        isLocked = false;

        anim.SetTrigger("GetIn");
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PortalIn);

        MSingleton<Puller>.Instance.GetObject(FxType.portal_GetIn, transform.position - new Vector3(0, 0, 1),
            Quaternion.identity);

        link.ignorePlayer = true;

        GlobalEvents.OnGameStateChanged(GameState.PortalEnter);
        UIGamePlayManager.Instance.FadeIn(() =>
        {
            // The player keeps its own Z; only X and Y come from the linked portal.
            player.transform.position =
                new Vector3(link.transform.position.x, link.transform.position.y, player.transform.position.z);
            player.GetComponent<PetController>().ResetPosition();
            MSingleton<CameraController>.Instance.ForceCameraPosition(link.transform.position.x,
                link.optimalCameraY);
            MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PortalOut);

            UIGamePlayManager.Instance.FadeOut(() =>
            {
                MSingleton<Puller>.Instance.GetObject(FxType.portal_GetIn, link.transform.position,
                    Quaternion.identity);
                GlobalEvents.OnGameStateChanged(GameState.PortalExit);
            });
        });
    }
}
