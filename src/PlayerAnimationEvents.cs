/*
 * Receives animation events from the player's Animator and forwards them to the player's
 * StateMovement, the global game-state event and the sound system. Start caches the StateMovement
 * and CharacterController from the PlayerManager singleton, so no animation event may fire before
 * Start has run. FootStep casts a ray down from one unit above this object and chooses a run sound
 * from the tag of the ground it hits.
 */
using UnityEngine;

/// <summary>
/// Sends events to player movements when animation is ended
/// </summary>
public class PlayerAnimationEvents : MonoBehaviour
{
    private StateMovement _playerMovementState;
    private CharacterController _playerCharacterController;

	/// <summary>
	/// Both components come from the PlayerManager's object rather than from this one.
	/// </summary>
	void Start()
    {
        _playerMovementState = PlayerManager.Instance.GetComponent<StateMovement>();
        _playerCharacterController = PlayerManager.Instance.GetComponent<CharacterController>();
    }

    /// <summary>
    /// Animation Event - Allows to interrupt the player animation at any time, because you are allow to jump higher
    /// </summary>
    public void AllowToCancelJump()
    {
        _playerMovementState.canCancelJump = true;
    }

    /// <summary>
    /// Animation event - player attack is finished -> switch back to idle state
    /// </summary>
    public void OnAttackDone()
    {
        _playerMovementState.OnAttackDone();
    }

    /// <summary>
    /// Animation event - player init animation is finished -> start game
    /// </summary>
    public void OnInitAnimationDone()
    {
        // Start game
        GlobalEvents.OnGameStateChanged(GameState.Init);

        // Stop play init sword attack fx sfx
        PlayerFxController.Instance.FxStopAttack();

    }

    #region Footsteps

    public void FootStep()
    {
        // Only perform footstep when player is grounded
        if (!_playerCharacterController.enabled || !_playerCharacterController.isGrounded) { return; }

        // Play footstep sound
        Sfx_Sequence sfxSequence = Sfx_Sequence.Run_Grass;

        // Starting one unit above the pivot keeps the ray origin above the ground the pivot stands
        // on. The ray reaches 100 units and only hits layers in groundCheckerMask.
        Ray ray = new Ray(transform.position + Vector3.up, Vector3.down);
        RaycastHit hit;
        // If the ray hits nothing, no footstep plays. Every branch of the switch assigns a
        // sequence, so the Run_Grass value set above is always replaced before playing.
        if (Physics.Raycast(ray, out hit, 100, _playerMovementState.groundCheckerMask))
        {
            switch (hit.collider.tag)
            {
                case "_grass":
                    sfxSequence = Sfx_Sequence.Run_Grass;
                    break;

                case "_rock":
                    sfxSequence = Sfx_Sequence.Run_Rock;
                    break;

                default:
                    sfxSequence = Sfx_Sequence.Run_Other;
                    break;
            }

            SoundManager.Instance.PlaySfxSeqence(sfxSequence, 0);
        }
    }
    #endregion
}
