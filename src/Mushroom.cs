/*
 * OnJump plays a light haptic, restarts the bounce animation, plays both particle systems and two
 * bounce sounds. jumpEnergy is not read by this class.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour
{
    public Animator anim;
    public ParticleSystem sparks;
    public ParticleSystem glow;
    public float jumpEnergy = 50f;

    public void OnJump()
    {
        PribeNex.HapticManager.Impact(PribeNex.ImpactFeedback.Light);
        
        // Layer 0 at normalized time 0 restarts the animation even when it is already playing.
        anim.Play("MashroomJump",0,0);
        sparks.Play();
        glow.Play();
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.MashroomBounce);
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.MashroomSquiz);
    }
}
