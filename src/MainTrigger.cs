/*
 * Turns the player's trigger contacts into game actions. Walls decide whether a double jump is
 * allowed, moving objects get pushed, and tagged zones start attacks, teleports, the level finish,
 * death, tutorials or dialogs. StateMovement assigns itself to stateMovement in its Awake, and
 * every handler here reads or writes that component. The wall flag set while staying in a wall
 * trigger stops later trigger entries from switching the trail off.
 */
using PribeNex;
using UnityEngine;


public class MainTrigger : MonoBehaviour
{
    [HideInInspector]
    public StateMovement stateMovement;
    private bool _isTriggeringWall;

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Wall")
        {
            // A double jump is allowed only while touching a wall more than 1.5 units above
            // ground. Nearer the ground the flag is cleared again on every physics step.
            if (stateMovement.distanceToGround > 1.5f)
            {
                stateMovement.canDoubleJump = true;
            }
            else
            {
                stateMovement.canDoubleJump = false;
            }
            _isTriggeringWall = true;
        }

        else if (other.tag == "MovingObject")
        {
            // Only non-kinematic bodies are pushed, and each physics step of contact also calls
            // OnStartPushing, which acts only on the first call.
            var rb = other.attachedRigidbody;
            if (rb != null && !rb.isKinematic)
            {
                stateMovement.OnStartPushing();
                // The target lies one unit per unit of the player's horizontal move direction
                // along x, so its sign picks the side. The step is capped at 0.7 times
                // fixedDeltaTime, about 0.7 units per second. Horizontal velocity is then zeroed
                // so the body stops when pushing ends.
                rb.position = Vector3.MoveTowards(rb.position, rb.position + Vector3.right * stateMovement._moveDirection.x, Time.fixedDeltaTime * 0.7f);
                rb.velocity = new Vector3(0, rb.velocity.y, 0);

            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Any new trigger contact switches the trail off, unless the player is currently touching
        // a wall.
        if (!_isTriggeringWall)
        {
            PlayerFxController.Instance.EnableMainTrail(false);
        }
        if (other.tag == "Enemy")
        {
            var enemy = other.GetComponent<BaseEnemy>();
            // Touching an enemy hurts it only during an attack or a ground slam; otherwise nothing
            // happens here.
            if (stateMovement.isAttacking || stateMovement.isHittingGround)
            {
                stateMovement.AttackEnemy(enemy);
            }
        }
        else if (other.tag == "Portal")
        {
            other.GetComponent<Portal>().Teleport(PlayerManager.Instance.transform);
        }
        else if (other.tag == "Pipe")
        {
            // Sets a fast downward velocity before the pipe teleports the player.
            stateMovement._moveDirection = new Vector3(0, -30f, 0);
            other.GetComponent<Pipe>().Teleport(PlayerManager.Instance.transform);
        }
        else if (other.tag == "FinishLevel")
        {
            Puller.Instance.GetObject(FxType.portal_GetIn, other.transform.position, Quaternion.identity);
            GlobalEvents.OnGameStateChanged.Invoke(GameState.Finished);
        }
        else if (other.tag == "KillZone")
        {
            PlayerManager.Instance.OnAttacked();
        }
        else if (other.tag == "Tutorial")
        {
            other.GetComponent<TutorialTrigger>().Invoke();
        }
        else if (other.tag == "Dialog")
        {
            other.GetComponent<InGameDialog>().Init();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Wall")
        {
            // Leaving a wall removes the double jump and lets later trigger entries switch the
            // trail off again.
            stateMovement.canDoubleJump = false;
            _isTriggeringWall = false;
        }
        else if (other.tag == "MovingObject")
        {
            // Pushing ends as soon as the object's trigger is left.
            stateMovement.OnFinishPushing();
        }
    }

}
