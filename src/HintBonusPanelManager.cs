using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using hdoplatform.domain;

public class HintBonusPanelManager : MonoBehaviour
{
    public GameObject titleText;
    public GameObject description1Text;
    public GameObject iconImage;
    public Sprite[] iconSprites;
    public bool showInstantHintBonusDialog;
    public bool showPhotoHintBonusDialog;

    private Text titleTextText;
    private Text description1TextText;
    private string currentPromoID;
    private string itemID;
    private bool isEndscreenDialog;

    private void Awake()
    {
        if (GameObject.Find("EndScreen") != null)
        {
            isEndscreenDialog = true;
        }

        AppController.IgnoreClicking(false);
        List<string> packList = null;
        string[] downloaded = PlayerPrefs.GetString("DownloadedGamesID").Split(',');
        if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            packList = new List<string>()
            {
                "com.zenvozo.hiddenitems.alicethroughthelookingglass",
                "com.zenvozo.hiddenobjectsfairytale.beauty",
                "com.zenvozo.holmes",
                "com.zenvozo.seekandfind.aliceinwonderland",
                "com.zenvozo.hiddenobjectgames.loveromance",
                "com.zenvozo.hiddenobjectadventure.aroundtheworld",
                "com.zenvozo.zombies",
                "com.zenvozo.timetrap"
            };
        }
        else
        {
            packList = new List<string>()
            {
                "com.zenvozo.hiddenobjectsfairytale.beauty",
                "com.zenvozo.hiddenitems.alicethroughthelookingglass",
                "com.zenvozo.holmes",
                "com.zenvozo.seekandfind.aliceinwonderland",
                "com.zenvozo.hiddenobjectgames.loveromance",
                "com.zenvozo.hiddenobjectadventure.aroundtheworld",
                "com.zenvozo.zombies",
                "com.zenvozo.timetrap"
            };
        }

        foreach (string s in downloaded)
        {
            packList.Remove(s);
        }

        for (int i = 0; i < packList.Count; i++)
        {
            currentPromoID = packList[i];
            if (IsAppInstalled(currentPromoID))
            {
                currentPromoID = null;
                continue;
            }
            else
            {
                break;
            }
        }

        SetupPromoGraphics();
        if (currentPromoID == null)
        {
            if (isEndscreenDialog)
            {
                NoButton();
            }
            else
            {
                CloseButton();
            }
        }

        titleTextText = titleText.GetComponent<Text>();
        description1TextText = description1Text.GetComponent<Text>();

        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            itemID = HdoPurchasing.IapId_FastHint;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            itemID = HdoPurchasing.IapId_PreviewHintPack;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 21)
        {
            description1TextText.text = LanguageController.Instance.GetString("Have you enjoyed the game? Do not leave us! Download our new hit and have fun");
        }

        titleTextText.text = LanguageController.Instance.GetString(GetCurrentGameName());
        if (showInstantHintBonusDialog)
        {
            itemID = HdoPurchasing.IapId_FastHint;
        }
        else if (showPhotoHintBonusDialog)
        {
            itemID = HdoPurchasing.IapId_PreviewHintPack;
        }

        if (itemID == HdoPurchasing.IapId_FastHint)
        {
            description1TextText.text = LanguageController.Instance.GetString("Just now! Download our new hit and get Instant Hint as a reward");
        }
        else if (itemID == HdoPurchasing.IapId_PreviewHintPack)
        {
            description1TextText.text = LanguageController.Instance.GetString("Just now! Download our new hit and get 10 x Preview Hints as a reward");
        }
    }

    public void DownloadButton()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogError("TIMETRAP ShopResiser : Network Not Reachable");
            AppController.Instance.DisplayDialog("Error", "No Internet connection!");
        }
        else
        {
            string url = string.Empty;
#if UNITY_ANDROID
            if (AppController.Instance.subPlatform.Equals(AndroidSubPlatform.GooglePlay))
            {
                url = "market://details?id=" + currentPromoID;
            }
            else if (AppController.Instance.subPlatform.Equals(AndroidSubPlatform.SamsungGalaxyApps))
            {
                url = "samsungapps://ProductDetail/" + currentPromoID;
            }
            else if (AppController.Instance.subPlatform.Equals(AndroidSubPlatform.Amazon))
            {
                url = "amzn://apps/android?p=" + currentPromoID;
            }
            else if (AppController.Instance.subPlatform.Equals(AndroidSubPlatform.AmazonUnderground))
            {
                url = "amzn://apps/android?p=" + currentPromoID;
            }
#endif

#if UNITY_WINDOWS_STORE || UNITY_WINDOWS
            url = GetPromoUrl(currentPromoID);
#endif

#if UNITY_IOS
            url = GetPromoUrlForMacOS(currentPromoID);
#endif

            if (!string.IsNullOrEmpty(url))
            {
                HdoUtils.HdoDebugOut("Open rate url: " + url);
                Application.OpenURL(url);

                string name = "Click in NewPromo";
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("game", currentPromoID);
                Analytics.CustomEvent(name, properties);

                string customEventname = "Open PhotoHintBonus dialog";
                properties = new Dictionary<string, object>();
                properties.Add("GameID", currentPromoID);
                Fabric.Answers.Answers.LogCustom(customEventname, properties);

                if (itemID == HdoPurchasing.IapId_FastHint)
                {
                    if (GameObject.Find("Hint/timer") != null)
                    {
                        GameButtonsPanel.Instance.StopsHintBlockTimer();
                        GameButtonsPanel.Instance.StopAllCoroutines();
                    }

                    AppController.Instance.hdoPlayer.FeatureFastHint = true;
                    if (PlayerPrefs.HasKey("DownloadedGamesID"))
                    {
                        PlayerPrefs.SetString("DownloadedGamesID", PlayerPrefs.GetString("DownloadedGamesID") + "," + currentPromoID);
                    }
                    else
                    {
                        PlayerPrefs.SetString("DownloadedGamesID", currentPromoID);
                    }
                }
                else if (itemID == HdoPurchasing.IapId_PreviewHintPack)
                {
                    if (PlayerPrefs.HasKey("DownloadedGamesID"))
                    {
                        PlayerPrefs.SetString("DownloadedGamesID", PlayerPrefs.GetString("DownloadedGamesID") + "," + currentPromoID);
                    }
                    else
                    {
                        PlayerPrefs.SetString("DownloadedGamesID", currentPromoID);
                    }

                    AppController.Instance.hdoPlayer.AddPreviewHint(10);
                }
            }
            else
            {
                HdoUtils.HdoDebugOut("ERROR:: no url to open");
            }
        }

        if (isEndscreenDialog)
        {
            NoButton();
        }
        else
        {
            CloseButton();
        }
    }

    private string GetPromoUrl(string currentPromoID)
    {
        string url = string.Empty;
        switch (currentPromoID)
        {
            case "com.zenvozo.timetrap":
                url = "ms-windows-store://pdp/?productid=STORE_PRODUCT_ID_TT";
                break;
            case "com.zenvozo.holmes":
                url = "ms-windows-store://pdp/?productid=STORE_PRODUCT_ID_JH";
                break;
            case "com.zenvozo.zombies":
                url = "ms-windows-store://pdp/?productid=STORE_PRODUCT_ID_HZ";
                break;
            case "com.zenvozo.hiddenobjectgames.loveromance":
                url = "ms-windows-store://pdp/?productid=STORE_PRODUCT_ID_CH";
                break;
            case "com.zenvozo.hiddenobjectadventure.aroundtheworld":
                url = "ms-windows-store://pdp/?productid=STORE_PRODUCT_ID_AW";
                break;
            case "com.zenvozo.hiddenobjectsfairytale.beauty":
                url = "ms-windows-store://pdp/?productid=STORE_PRODUCT_ID_BB";
                break;
            case "com.zenvozo.hiddenitems.alicethroughthelookingglass":
                url = "ms-windows-store://pdp/?productid=STORE_PRODUCT_ID_AG";
                break;
            case "com.zenvozo.seekandfind.aliceinwonderland":
                url = string.Empty;
                break;
        }

        return url;
    }

    private string GetPromoUrlForMacOS(string currentPromoID)
    {
        string url = string.Empty;
        switch (currentPromoID)
        {
            case "com.zenvozo.timetrap":
                url = "https://itunes.apple.com/us/app/time-trap-hidden-objects-game/idAPP_STORE_ID_TT?mt=12";
                break;
            case "com.zenvozo.holmes":
                url = "https://itunes.apple.com/us/app/detective-sherlock-holmes-hidden-object-games/idAPP_STORE_ID_JH?mt=12";
                break;
            case "com.zenvozo.zombies":
                url = "https://itunes.apple.com/us/app/hidden-objects-zombies-escape/idAPP_STORE_ID_HZ?mt=12";
                break;
            case "com.zenvozo.hiddenobjectgames.loveromance":
                url = "https://itunes.apple.com/us/app/romance-hidden-object-games/idAPP_STORE_ID_CH?mt=12";
                break;
            case "com.zenvozo.hiddenobjectadventure.aroundtheworld":
                url = "https://itunes.apple.com/us/app/around-the-world-in-80-days/idAPP_STORE_ID_AW?mt=12";
                break;
            case "com.zenvozo.hiddenobjectsfairytale.beauty":
                url = "https://itunes.apple.com/us/app/beauty-and-the-beast-game/idAPP_STORE_ID_BB?mt=12";
                break;
            case "com.zenvozo.hiddenitems.alicethroughthelookingglass":
                url = "https://itunes.apple.com/us/app/through-the-looking-glass-game/idAPP_STORE_ID_AG?mt=12";
                break;
            case "com.zenvozo.seekandfind.aliceinwonderland":
                url = string.Empty;
                break;
        }

        return url;
    }
    private void SetupPromoGraphics()
    {
        switch (currentPromoID)
        {
            case "com.zenvozo.hiddenobjectgames.loveromance":
                iconImage.GetComponent<Image>().sprite = iconSprites[0];
                break;
            case "com.zenvozo.holmes":
                iconImage.GetComponent<Image>().sprite = iconSprites[1];
                break;
            case "com.zenvozo.zombies":
                iconImage.GetComponent<Image>().sprite = iconSprites[2];
                break;
            case "com.zenvozo.timetrap":
                iconImage.GetComponent<Image>().sprite = iconSprites[3];
                break;
            case "com.zenvozo.hiddenobjectadventure.aroundtheworld":
                iconImage.GetComponent<Image>().sprite = iconSprites[4];
                break;
            case "com.zenvozo.hiddenobjectsfairytale.beauty":
                iconImage.GetComponent<Image>().sprite = iconSprites[5];
                break;
            case "com.zenvozo.hiddenitems.alicethroughthelookingglass":
                iconImage.GetComponent<Image>().sprite = iconSprites[6];
                break;
            case "com.zenvozo.seekandfind.aliceinwonderland":
                iconImage.GetComponent<Image>().sprite = iconSprites[7];
                break;
        }
    }

    private string GetCurrentGameName()
    {
        switch (currentPromoID)
        {
            case "com.zenvozo.hiddenobjectgames.loveromance":
                return "hdo_name_CH";
            case "com.zenvozo.holmes":
                return "hdo_name_JH";
            case "com.zenvozo.zombies":
                return "hdo_name_HZ";
            case "com.zenvozo.hiddenobjectadventure.aroundtheworld":
                return "hdo_name_AW";
            case "com.zenvozo.timetrap":
                return "hdo_name_TT";
            case "com.zenvozo.hiddenobjectsfairytale.beauty":
                return "hdo_name_BB";
            case "com.zenvozo.hiddenitems.alicethroughthelookingglass":
                return "hdo_name_AG";
            case "com.zenvozo.seekandfind.aliceinwonderland":
                return "hdo_name_AA";
            default:
                return "hdo_name_CH";
        }
    }

    /// <summary>
    /// Check installed app
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        using AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        using AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;

        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        if (launchIntent == null)
            return false;
        launchIntent.Dispose();
        return true;
    }

    public void NoButton()
    {
        HdoUtils.HdoDebugOut("TIMETRAP GameButtonsPanel : Next");
        AppController.Instance.MoveToLevel(AppController.Instance.LevelToLoad);
    }

    public void CloseButton()
    {
        HdoUtils.HdoDebugOut("TIMETRAP GameButtonsPanel : Next");
        AppController.IgnoreClicking(false);
        if (SceneManager.GetActiveScene().buildIndex == SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene("MainMenu");
        }
        
        Destroy(gameObject);
    }
}
