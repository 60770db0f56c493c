/*
 * Each late frame it moves to the Player-tagged object's x and z, keeps its own height, and lies
 * flat at 90 degrees on x, turned to the player's yaw.
 */
using UnityEngine;

public class PlayerIcon : MonoBehaviour
{
    public Transform player;

    void LateUpdate()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        Vector3 newPos = player.position;
        newPos.y = transform.position.y;
        transform.position = newPos;
        transform.rotation = Quaternion.Euler(90f, player.eulerAngles.y, 0f);
    }
}
