/*
 * Each frame, if E is pressed while the player's x lies between positionA and positionB inclusive,
 * this plays the sniff sound and activates the hidden object.
 */
using UnityEngine;

public class Sniffable : MonoBehaviour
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
        // positionA must lie left of positionB, or no x passes both tests.
        if (player.transform.position.x >= positionA.position.x && player.transform.position.x <= positionB.position.x && Input.GetKeyDown(KeyCode.E))
        {
            sound.SniffSound();
            invisableObject.SetActive(true);
        }
    }
}
