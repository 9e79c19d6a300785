using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A single scene-wide instance that other scripts reach through the static field for UI, pause and
/// story images.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    [SerializeField] private Canvas _gameplayUI;
    [SerializeField] private Canvas _gameplayMenu;
    [SerializeField] private Canvas _gameplayEndLevel;
    [SerializeField] private Text _itemsText;
    [SerializeField] private Button _enoughItems;
    [SerializeField] private Text _enoughItemsText;
    [SerializeField] private Button _notEnoughItems;
    [SerializeField] private Text _notEnoughItemsText;
    private Player player;
    [SerializeField] private Image UITutorialWalk;
    [SerializeField] private Image UITutorialSniff;
    [SerializeField] private Image Story1IMG;
    [SerializeField] private Image Story2IMG;
    [SerializeField] private Image Story3IMG;
    [SerializeField] private Image Story4IMG;
    [SerializeField] private int ItemNumberToPass;
    private int _storyCounter = 0;
    /// <summary>
    /// Static; Start clears it, so a reloaded scene does not begin paused.
    /// </summary>
    private static bool gamePaused = false;

    private void Start()
    {
        player = FindObjectOfType<Player>();
        Cursor.lockState = CursorLockMode.Locked;
        PauseMode(false);
        _enoughItemsText.text = "Pay " + ItemNumberToPass + " Items\nto Pass to \nthe Next Level";
        _notEnoughItemsText.text = "Not Enough Items\n You Need " + ItemNumberToPass + " Items\n to Pass the Level";
    }

    private void Awake()
    {
        // The first instance to wake keeps the slot; later ones destroy only this component, not
        // their game object.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            print("Error - more than one Game Manager - additional GM destroyed");
            Destroy(this);
        }
    }

    private void Update()
    {
        // Escape only opens the pause menu; unpausing has to go through PauseMode(false), for
        // example from a menu button.
        if (gamePaused == false && Input.GetKeyDown(KeyCode.Escape))
        {
            PauseMode(true);
        }
    }

    private void ChangeCursorMode(bool unlocked)
    {
        if (unlocked == true)
        {
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    public void PauseMode(bool paused)
    {
        gamePaused = paused;
        OnPause(paused);
        ChangeCursorMode(paused);
    }

    private void OnPause(bool paused)
    {
        if (paused)
        {
            _gameplayMenu.gameObject.SetActive(true);
            // A time scale of zero stops Time.deltaTime-driven movement and physics while the menu
            // is open.
            Time.timeScale = 0;
        }
        else
        {
            _gameplayUI.gameObject.SetActive(true);
            _gameplayMenu.gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }

    public void NextLevel()
    {       
        // Loads the scene that follows this one in build order, so levels must be listed
        // consecutively in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


    public void ShowItems()
    {
        _itemsText.text = "Items: " + player.items;
    }

    public void TutorialActivatorWalk(bool Activate)
    {
        UITutorialWalk.gameObject.SetActive(Activate);
    }

    public void TutorialActivatorSniff(bool Activate)
    {
        UITutorialSniff.gameObject.SetActive(Activate);
    }

    public void EndLevel(bool Activate)
    {
        if (Activate)
        {            
            _gameplayEndLevel.gameObject.SetActive(Activate);           
            // The item count is checked only at the moment of entry, so items collected while
            // standing in the door do not switch the panel.
            if (player.items >= ItemNumberToPass)
            {               
                _enoughItems.gameObject.SetActive(Activate);
            }
            else
            {              
                _notEnoughItems.gameObject.SetActive(Activate);
            }
        }
        else
        {            
            _gameplayEndLevel.gameObject.SetActive(Activate);
            // Only the not-enough button is hidden on exit; the enough button stays active under
            // the hidden panel.
            _notEnoughItems.gameObject.SetActive(Activate);
        }
    }

    public void Story()
    {
        // With a counter of 1 to 4, each value opens the matching image; any higher value does
        // nothing.
        _storyCounter++;
        if (_storyCounter == 1) 
        {
            Story1();
        }
        else if (_storyCounter == 2)
        {
            Story2();
        }
        else if (_storyCounter == 3) 
        {
            Story3();
        }
        else if (_storyCounter == 4) 
        {
            Story4();
        }
    }

    public void Story1()
    {
        Story1IMG.gameObject.SetActive(true);
        Cursor.lockState = CursorLockMode.None;

    }
    public void Story2()
    {
        Story2IMG.gameObject.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
    }
    public void Story3() 
    {
        Story3IMG.gameObject.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
    }
    public void Story4()
    {
        Story4IMG.gameObject.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
    }

    public void TurnOff1()
    {
        Story1IMG.gameObject.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void TurnOff2()
    {
        Story2IMG.gameObject.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
    }
    public void TurnOff3()
    {
        Story3IMG.gameObject.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
    }
    public void TurnOff4()
    {
        Story4IMG.gameObject.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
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
