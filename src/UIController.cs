/*
 * A single UI object that survives scene loads and links the per-feature controllers. On start it
 * fills the inventory from the current profile, builds one entry per save file in the save/load
 * panel, and reads a link that is opened when the application quits. Each frame it drops a picked
 * item on clicks outside zones, moves the hover popup with the mouse, and lets the "editor"
 * profile toggle the save/load panel with F1. It also changes scenes behind the screen fader,
 * pauses, and loads a save by replacing the profile, destroying this UI and loading the saved
 * scene.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Dijkstra;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SmartLocalization;

public class UIController : MonoBehaviourEx
{
    /// <summary>
    /// Set by the first instance to wake; any later one destroys itself in Awake.
    /// </summary>
    public static UIController Instance = null;

    public EventSystem EventSystem;

    //Controllers
    public UIFROGController UIFROGController;
    public UIMGController UIMGController;
    public UIInventoryController UIInventoryController;
    public UIMagicController UIMagicController;
    public UICutsceneController UICutsceneController;
    public UIDialogsController UIDialogsController;
    public UIZoomController UiZoomController; 
    public UIBBTController UIBBTController; 

    //Hidden objects
    public UIHOController UIHOController;
    public UIHOTextController UIHOTextController;
    public UIHOPairController UIHOPairController;
    public UIHODiffController UIHODiffController;
    public UIHOShadowController UIHOShadowController;
    public UIHODragController UIHODragController;

    public UITaskController UITaskController;

    //links
    public ScreenFader ScreenFader;
    public GameObject Hud;
    public UIButtons UiButtons;
    public LocalizationManager LocalizationManager;
    public UITutorial UITutorial;
    public GameObject SaveLoader;       

    [SerializeField]
    private GameObject _pauseFader;
    public CursorsPreset CursorsPreset;
    public CursorsPreset CursorsHardwarePreset;

    public Pathfind pathfind;
    public Canvas canvas;
    public RectTransform glint;
    bool _controlEnabled = true;
    bool _glintEnabled = true;

    [SerializeField]
    private RectTransform _popupRectTransform;
    [SerializeField]
    private Image _popupImage;
    [SerializeField]
    private Text _popupText;

    public bool paused;
    private bool _isClickedF1;
    private bool _isClicked;
    public bool _isClickedOnZone;
    /// <summary>
    /// Factor from screen pixels to a 768-high reference; on a 1080-pixel screen it is about 0.711,
    /// so mouse y 540 becomes 384.
    /// </summary>
    public float CanvasScaler
    {
        get
        {
            return 768f/Screen.height;
        }
    }

    public bool controlEnabled
    {
        get
        {
            return _controlEnabled;
        }
        set
        {
            _controlEnabled = value;
            // Also enables or disables the left HUD buttons to match.
            Instance.UiButtons.SetUiLeftButtons(_controlEnabled);
        }
    }

    public bool GlintEnabled
    {
        get
        {
            return _glintEnabled;
        }
        set
        {
            _glintEnabled = value;
        }
    }

    void Awake()
    {
        // Covers the screen with the fader before anything else is shown.
        ScreenFader.GetComponent<CanvasGroup>().alpha = 1;

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
        // Only the preset matching the profile's cursor choice is set to the default cursor.
        if (ProfileManager.Instance.CurrentProfile.use_default_cursor)
        {
            CursorsHardwarePreset.CurrentCursorType = CursorType.Default;
        }
        else
        {
            CursorsPreset.CurrentCursorType = CursorType.Default;
        }

    }

    void Start ()
    {
        Difficulty.SwitchDifficulty();

        // Counts only non-null items, so the items fill consecutive slots with no gaps where the
        // profile list holds nulls.
        int iterator = 0;
        foreach (var item in ProfileManager.Instance.CurrentProfile.InventoryList)
        {
            if(item != null)
            {
                UIInventoryController.AddToInventory(item, iterator);
            iterator++;
        }
        }
        GameObject saveLoadPanel = SaveLoader.transform.GetChild(0).gameObject;
        // Runs only while the panel holds just its template child, so the entries are built once.
        if (saveLoadPanel.transform.childCount == 1)
        {
            var files = Directory.GetFiles(Application.dataPath + "/StreamingAssets/Saves/", "*.xml", SearchOption.TopDirectoryOnly);
            var rectTransform = saveLoadPanel.GetComponent<RectTransform>();
            // Height is a third of the file count times cell height plus one, at least 500; e.g.
            // 12 files with 100-unit cells give 404, raised to 500, while 30 files give 1010.
            float min = (((files.Count()*(saveLoadPanel.GetComponent<GridLayoutGroup>().cellSize.y + 1))/3)/1);
            float max = min > 500 ? min : 500;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, max);
            var sample = saveLoadPanel.transform.GetChild(0).gameObject;
            for (int i = 0; i < files.Length; i++)
            {
                string partern = Path.GetFileName(files[i]);
                GameObject panel = Instantiate(sample);
                panel.transform.parent = saveLoadPanel.transform;
                panel.transform.localScale = saveLoadPanel.transform.localScale;
                Text t = panel.transform.GetChild(0).GetComponent<Text>();
                t.text = partern;
            }
            // The template is hidden after cloning so only file entries show; each entry's first
            // child text holds the file name that LoadSaveByName later reads.
            sample.SetActive(false);
        }
        string _linkTxtUrl = Constants.GetStreamingAssetsPath() + "/link.txt";
        StartCoroutine(LoadLink(_linkTxtUrl));
    }

    public void LoadSaveByName(Text txt)
    {
        // The text holds only the file name, so the URL is built from the streaming assets Saves
        // folder.
        string str_Url = Constants.GetStreamingAssetsPath()+"/Saves/"+ txt.text;
        StartCoroutine(Loadwww(str_Url));
    }

    void Update()
    {
        if (UnityEngine.EventSystems.EventSystem.current == null)
            UnityEngine.EventSystems.EventSystem.current = EventSystem;

        // Reads the click recorded in the previous Update, before the reset below; a click that
        // did not land on a zone while an item is picked drops the item.
        if (_isClicked && !_isClickedOnZone && UIInventoryController.CurrentPickedObject != null)
        {
            UIInventoryController.CurrentPickedObject.Drop(null);
            _isClicked = false;
        }

        _isClicked     = false;
        if (Input.GetMouseButtonDown(0))
            _isClicked = true;

        if (_popupRectTransform.gameObject.activeSelf)
        {
            // The popup follows the mouse in reference units; past x 683 it is mirrored, with the
            // text mirrored again so it still reads correctly, and below y 384 it moves up 50
            // units.
            _popupRectTransform.anchoredPosition = Input.mousePosition * CanvasScaler;
            if (_popupRectTransform.anchoredPosition.x > 683)
            {
                _popupRectTransform.localScale = new Vector3(-1f, 1f, 1f);
                _popupText.rectTransform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                _popupRectTransform.localScale = Vector3.one;
                _popupText.rectTransform.localScale = Vector3.one;
            }
            if (_popupRectTransform.anchoredPosition.y < 384)
            {
                _popupRectTransform.anchoredPosition+= new Vector2(0, 50);
            }
        }
        // Only the profile named "editor" can open the save/load panel.
        if (Input.GetKeyDown(KeyCode.F1) && ProfileManager.Instance.CurrentProfile.name == "editor")
        {
            CheckIsPressedKeyBoardButtonF1();
        }
    }

    private void CheckIsPressedKeyBoardButtonF1()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            // The flag alternates on each press, and the panel is shown or hidden only when its
            // state differs.
            _isClickedF1 = !_isClickedF1;
            if (_isClickedF1 && !SaveLoader.activeSelf)
            {
                SaveLoader.SetActive(true);
            }
            if (!_isClickedF1 && SaveLoader.activeSelf)
            {
                SaveLoader.SetActive(false);
            }
        }
    }

    public void GoTo(string locationName)
    {        
        if (UiZoomController.CurrentOpenedZoom!= null)
            UiZoomController.ButtonCloseZoomControlDisabled();
        // Control stays off for 2 seconds on a timer separate from the fade, which loads the level
        // once it completes.
        controlEnabled = false;
        ScreenFader.FadeIn(()=>Application.LoadLevel(locationName));
        AddTimer(2f, () =>
        {
            controlEnabled = true;
        });
    }

    public void ShowPopUp(string text)
    {
        // A null or empty id, or a picked item, hides the popup instead.
        if (text == null || text == String.Empty || UIInventoryController.CurrentPickedObject != null)
           _popupRectTransform.gameObject.SetActive(false);
        
        else
        {
            _popupRectTransform.gameObject.SetActive(true);
            _popupText.text = LocalizationManager.LanguageManager.GetTextValue(text);

            // Width is at least 100, plus 50 of padding: a 60-unit text gives a 150-unit
            // background, a 200-unit text gives 250.
            float width = Mathf.Clamp(_popupText.preferredWidth, 100f, _popupText.preferredWidth);

            _popupImage.rectTransform.sizeDelta = new Vector2(width + 50, _popupImage.rectTransform.sizeDelta.y);
        }
    }

    public void FadeOut(ArrayList go)
    {

    }

    public void ButtonMap()
    {
    }

    void OnApplicationFocus(bool focusStatus)
    {
        //not paused, but lost focus = false
        if (!paused && !focusStatus)
        {
            TogglePause();
        }
    }

    public void TogglePause()
    {
        if (paused) //Unpause
        {
            paused = false;
            // Unpausing fades the overlay over half a second, while pausing shows it at once;
            // while paused it blocks raycasts, so clicks do not reach the game beneath.
            _pauseFader.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
            _pauseFader.GetComponent<CanvasGroup>().blocksRaycasts = false;
            _pauseFader.GetComponent<CanvasGroup>().interactable = false;
            Time.timeScale = 1;
        }
        else //Pause
        {
            paused = true;
            _pauseFader.GetComponent<CanvasGroup>().alpha = 1;
            _pauseFader.GetComponent<CanvasGroup>().blocksRaycasts = true;
            _pauseFader.GetComponent<CanvasGroup>().interactable = true;
            // A time scale of zero stops scaled time and physics until unpausing sets it back to
            // 1.
            Time.timeScale = 0;
        }
    }

    IEnumerator Loadwww(string url)
    {
        var info = new WWW(url);
        yield return info;
        string saveText = info.text;
        // The save file is fetched through WWW and its XML text becomes the current profile.
        ProfileManager.Instance.CurrentProfile = Profile.LoadXMLforSaveLoader(saveText);
        // The current UI is destroyed at the end of the frame, so Instance is still set below and
        // the loaded scene's own UI takes its place and reads the loaded profile in Start; the
        // prefab is made only when there is no UI at all.
        if (Instance)
        {
            Destroy(Instance.gameObject);
        }
        if (!Instance)
        {
            Instantiate(Resources.Load("Prefabs/UI/UI"));
        }
        // The scene to load comes from the loaded profile.
        Application.LoadLevel(ProfileManager.Instance.CurrentProfile.currentScene);
    }

    string _survey;
    IEnumerator LoadLink(string url)
    {
        var info = new WWW(url);
        yield return info;
        string linkText = info.text;
        // An empty file leaves no link, so nothing is opened on quit.
        if (linkText != string.Empty)
        {
            _survey = linkText;
        }
    }

    void OnApplicationQuit()
    {
        if (!string.IsNullOrEmpty(_survey))
            Application.OpenURL(_survey);
    }
}
