/*
 * Shows the sniff tutorial image while an object on layer 10 is inside this trigger and hides it
 * when that object leaves.
 */
using UnityEngine;

public class SniffTutorial : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            GameManager.instance.TutorialActivatorSniff(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            GameManager.instance.TutorialActivatorSniff(false);
        }
    }
}
