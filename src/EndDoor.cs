/*
 * While an object on layer 10 stays inside this trigger, the end-of-level panel is shown and the
 * cursor is unlocked. Leaving the trigger hides the panel through GameManager.EndLevel(false) and
 * locks the cursor again, so each exit undoes the matching entry.
 */
using UnityEngine;

public class EndDoor : MonoBehaviour
{
    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            GameManager.instance.EndLevel(true);           
            Cursor.lockState = CursorLockMode.None;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            GameManager.instance.EndLevel(false);           
            Cursor.lockState = CursorLockMode.Locked;
        }
    }
}
