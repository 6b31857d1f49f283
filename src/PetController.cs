/*
 * While isAvtive is set, each LateUpdate moves the pet toward slotA or slotB depending on the
 * player's xDirection, easing at the config's petSpeed, and turns eyeTarget toward the player.
 */
using UnityEngine;

public class PetController : MonoBehaviour
{
    public Transform petTransform;

    public Transform slotA;
    public Transform slotB;

    private Transform currentSlot;

    public Transform eyeTarget;

    public StateMovement player;

    public bool isAvtive = true;

    private void Awake()
    {
        currentSlot = slotA;
    }

    public void ResetPosition()
    {
        petTransform.position = slotA.position;
    }

    /// <summary>
    /// LateUpdate runs after all Update calls, so the player's position has already been moved for
    /// this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (isAvtive)
        {
            // Any value other than 1 selects slotB.
            if (player.xDirection == 1)
            {
                currentSlot = slotA;
            }
            else
            {
                currentSlot = slotB;
            }

            eyeTarget.LookAt(new Vector3(player.transform.position.x, player.transform.position.y,
                eyeTarget.position.z));
            petTransform.position = Vector3.Lerp(petTransform.position, currentSlot.position,
                MSingleton<GameData>.Instance.config.petSpeed * Time.deltaTime);
        }
    }
}
