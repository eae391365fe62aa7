using UnityEngine;
using System.Linq;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;
using System;

public class PlayerPicture : MonoBehaviour
{

    //  Buttons GUI:
    [NonSerialized]
    public Button PlayerImageBttn; // Link from code
    [NonSerialized]
    public Button PlayerNameBttn; //Link from code   

    // Public Variables

    //Flag to be flipped when the user has a defined and validated avatar
    public static bool SetupComplete;
    //Reference to this class
    public static PlayerPicture instance;

    //User avatar variables
    public GameObject PlayerMask;
    // Reference to UI Mask Image (empty object)

    public RawImage PlayerRawImage;
    //Reference to the User's image container

    public UICircle ImageBorder;
    //This holds the border graphic component
    public InputField PlayerNameInput;
    //This holds the name prompt
    public Text PlayerName;
    //This references the UI element with the name

    //Avatar assets
    public Sprite ImSilhouette; // Initial setting
    public Sprite ImDefault; //Image to be displayed when no personal portrait exists
    public Sprite ImOK; // Icon on avatar exit button
    public Sprite ImEdit;// icon on avatar edit button

    //External reference from prefab
    public AvatarDialog AvatarDialog;

    //Reference to the settings menu button, which is linked to this class
    public Button SettingsBttn;

    // Non public elements
    private AvatarDialog avatarDialogInstance;
    public delegate void OnTextureReturned(Texture2D tex);

    public event OnTextureReturned onTextureReturned;

    void Awake()
    {
        instance = this;
        gameObject.AddComponent<PlayerPictureActive>();
		PlayerImageBttn = PlayerMask.GetComponent<Button>();
        PlayerNameBttn = PlayerName.GetComponent<Button>();
    }

    void OnEnable()
    {
        // Avatar properties
        SetupComplete = false;

        //Listeners
        PlayerImageBttn.onClick.AddListener(ShowDialog);
        PlayerNameBttn.onClick.AddListener(StartEditing);
        PlayerNameInput.onEndEdit.AddListener((string txt) => { NameEditingComplete(); });

        //Setting the default input name
        PlayerNameInput.text = Controller.PlayerData.PlayerName;

        // Activation
        ShowPicture((Controller.PlayerData.PlayerPicture));

        if (Controller.PlayerData.SetupValid)
        {
            ShowPlayer();
        }
        else
        {
            StartEditing();
        }
    }
    void OnDisable()
    {
        //Listeners
        PlayerNameBttn.onClick.RemoveListener(StartEditing);
        PlayerNameInput.onEndEdit.RemoveAllListeners();
    }

    void OnDestroy()
    {
        onTextureReturned -= ShowPicture;
    }
    void Update()
    {
        Controller.PlayerData.SetupValid = (PlayerNameInput.text != string.Empty && Controller.PlayerData.PlayerPicture != null);
    }

    /// <summary>
    /// Opens the remote avatarmaker website
    /// </summary>
    private void OpenAvatarmaker()
    {
        Application.OpenURL(@"http://avatarmaker.com");
        Destroy(avatarDialogInstance.gameObject);
    }

    private void ShowPlayer()
    {
        SettingsBttn.interactable = true;
        PlayerName.text = Controller.PlayerData.PlayerName;
        PlayerName.gameObject.SetActive(true);
        PlayerNameInput.gameObject.SetActive(false);
        ImageBorder.color = Color.green;
        PlayerImageBttn.onClick.RemoveAllListeners();
        PlayerImageBttn.onClick.AddListener(StartEditing);
        SetupComplete = true;
    }
    private void NameEditingComplete()
    {
        if (PlayerNameInput.text != string.Empty && PlayerNameInput.text != Controller.PlayerData.PlayerName)
        {
            Controller.PlayerData.PlayerName = PlayerNameInput.text;
            Controller.SavePlayerData();
        }
        if (Controller.PlayerData.PlayerName != string.Empty) ShowPlayer();
    }
    private void StartEditing()
    {
        SettingsBttn.interactable = false;
        PlayerName.gameObject.SetActive(false);
        PlayerNameInput.gameObject.SetActive(true);
        PlayerImageBttn.onClick.RemoveAllListeners();
        PlayerImageBttn.onClick.AddListener(ShowDialog);
        ImageBorder.color = Color.red;
        SetupComplete = false;
    }

    /// <summary>
    /// Loading Custom Picture from Local User's C drive
    /// </summary>
    private void ShowDialog()
    {
        avatarDialogInstance = Instantiate(AvatarDialog, ScreenBase.activeView.transform);
        avatarDialogInstance.MakeAvatar.onClick.AddListener(OpenAvatarmaker);
        avatarDialogInstance.LoadAvatar.onClick.AddListener(() =>
        {
            string dir = OpenWindowsFile.OpenImageDialog(Environment.SpecialFolder.DesktopDirectory);
            Texture2D myTexture2D = Extensions.GetTextureFromFile(dir);
            onTextureReturned(myTexture2D);
        });
        avatarDialogInstance.DefaultAvatar.onClick.AddListener(() =>
        {
            onTextureReturned(ImDefault.texture);
        });
        avatarDialogInstance.Cancel.onClick.AddListener(() =>
        {
            Destroy(avatarDialogInstance.gameObject);
        });
        onTextureReturned += ShowPicture;
    }

    /// <summary>
    /// Picture display:receiving the usale image path to proceed to conversion to Texture
    /// </summary>
    /// <param name="path"> User's image</param>
    /// 
    public void ShowPicture(string path)
    {
        Texture2D tex;
        if (path == "default")
        {
            tex = null;
        }
        else if (path == string.Empty)
        {
            tex = null;
        }
        else
        {
            tex = Extensions.GetTextureFromFile(path);
        }
        ShowPicture(tex);
    }

    /// <summary>
    ///  Function for showing the user image
    /// </summary>
    /// <param name="tex"></param>
    public void ShowPicture(Texture2D tex)
    {
        // Filter of stupid user choices:
        if (tex == null)
        {
            tex = ImSilhouette.texture;
        }
        else if (tex == ImDefault.texture)
        {
            //The default image is the user image; it is not kept in PlayerPrefs
            Controller.PlayerData.PlayerPicture = tex;
        }
        else
        {
            Controller.PlayerData.PlayerPicture = tex;
            PlayerPrefs.SetString("PlayerPicture", Convert.ToBase64String(tex.EncodeToPNG()));
        }
        //Making the image fit the mask
        FormatPicture(tex);
        if (avatarDialogInstance != null)
        {
            Destroy(avatarDialogInstance.gameObject);
        }
    }

    /// <summary>
    /// Placing the picture in a centered mask
    /// </summary>
    /// <param name="tex"></param>
    public void FormatPicture(Texture tex)
    {
        PlayerRawImage.texture = tex;
        PlayerRawImage.SetNativeSize();
        int h = tex.height;
        int w = tex.width;
        float desiredSize = PlayerMask.GetComponentInChildren<Mask>().rectTransform.rect.width;
        int shortestSide;
        if (w < h)
        {
            shortestSide = w;
        }
        else
        {
            shortestSide = h;
        }
        PlayerRawImage.rectTransform.localScale = (Vector3.one * desiredSize) / shortestSide;
    }

    public class PlayerPictureActive : MonoBehaviour
    {
        void OnMouseOver()
        {
            Debug.Log("Mouse is over GameObject.");
        }
        void OnMouseExit()
        {
            Debug.Log("Mouse is no longer on GameObject.");
        }
    }// Test Function

}//End of Class
