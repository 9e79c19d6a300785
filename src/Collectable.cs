/*
 * On the first trigger contact from an object tagged Player, this advances the story, plays the
 * collect sound, adds one item to the player and destroys this object.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    private Player player;
    private bool _collected = false;
    private Sound sound;

    private void Start()
    {
        sound = FindObjectOfType<Sound>();
        player = FindObjectOfType<Player>();
        if (player == null)
        {
            Debug.Log("Player is null From Collectable");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && _collected == false)
        {
            GameManager.instance.Story();
            sound.CollectItem();
            // Destroy waits until the end of the frame, so this flag stops a second contact from
            // counting again.
            _collected = true;
            player.AddItems();
            Destroy(this.gameObject);
        }
    }
}
