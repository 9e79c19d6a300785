using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    [SerializeField] private Canvas _gameplayMenu;

    private void Update()
    {
        // This opens the menu on Escape but does not change the time scale or the cursor.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _gameplayMenu.gameObject.SetActive(true);
        }
    }

    public void MainMenu()
    {
        // Build index 0 is taken to be the main menu.
        SceneManager.LoadScene(0);
    }



    public void Quit()
    {
#if UNITY_EDITOR
        UnityEditor.EditorApplication.isPlaying = false;
#else
        Application.Quit();
#endif
    }
}
