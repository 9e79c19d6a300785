/*
 * When E is pressed while the player stands inside the box with positionA and positionB as
 * opposite corners, bounds included, this plays the sniff sound and reveals the hidden object.
 */
using UnityEngine;

public class SniffableY : MonoBehaviour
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
        // Both tests need positionA to be the lower-left corner. For example, A at (0,0) and B at
        // (4,2) accept a player at (3,1).
        if (player.transform.position.x >= positionA.position.x && player.transform.position.x <= positionB.position.x
            && player.transform.position.y >= positionA.position.y && player.transform.position.y <= positionB.position.y && Input.GetKeyDown(KeyCode.E))
        {
            sound.SniffSound();
            invisableObject.SetActive(true);
        }
    }
}
