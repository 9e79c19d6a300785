/*
 * When E is pressed while the player's x lies between positionA and positionB inclusive, this
 * plays the sniff sound and deactivates the object.
 */
using UnityEngine;

public class Unsniff : MonoBehaviour
{
    public Transform positionA;
    public Transform positionB;
    public GameObject invisableObject;
    private Player player;
    private Sound sound;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        sound = FindObjectOfType<Sound>();
    }

    // Update is called once per frame
    void Update()
    {
        OnSniffTrigger();
    }

    private void OnSniffTrigger()
    {
        if (player.transform.position.x >= positionA.position.x && player.transform.position.x <= positionB.position.x && Input.GetKeyDown(KeyCode.E))
        {
            sound.SniffSound();
            // Repeated presses replay the sound, while an object that is already inactive stays
            // inactive.
            invisableObject.SetActive(false);
        }
    }
}
