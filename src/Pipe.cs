/*
 * Linked pipes move the player between each other. Teleport marks the linked pipe so that its next
 * Teleport call is skipped once, which stops the player bouncing straight back. It then raises
 * PortalEnter, plays this pipe's style and switches the ambient sound. During the fade it moves
 * the player and camera to the linked spawn point. After the fade out it plays the linked style
 * and raises PortalExit.
 */
using UnityEngine;

public class Pipe : MonoBehaviour
{
    [HideInInspector]
    public bool ignorePlayer;
    public Pipe link;
    public float optimalCameraY;
    public PipeStyle style;

    public void Teleport(Transform player)
    {
        if (link == null)
        {
            return;
        }

        // The flag is cleared as it is used, so only one arrival call is swallowed.
        if (ignorePlayer)
        {
            ignorePlayer = false;
            return;
        }
        link.ignorePlayer = true;

        GlobalEvents.OnGameStateChanged(GameState.PortalEnter);

        style.Play();
        MSingleton<SoundManager>.Instance.SwitchAmbient();

        UIGamePlayManager.Instance.FadeIn(() =>
        {
            // Only x and y come from the spawn point; the player keeps its own z.
            player.position = new Vector3(link.style.spawnPoint.position.x, link.style.spawnPoint.position.y, player.position.z);
            player.GetComponent<PetController>().ResetPosition();
            MSingleton<CameraController>.Instance.ForceCameraPosition(link.style.spawnPoint.position.x, link.optimalCameraY);
            UIGamePlayManager.Instance.FadeOut(() => 
            {
                link.style.Play();
                GlobalEvents.OnGameStateChanged(GameState.PortalExit);

            });
        });



    }
}
