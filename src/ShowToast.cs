using UnityEngine;

/// <summary>
/// App-wide state that outlives scene loads; also puts text on the device clipboard.
/// </summary>
public class ShowToast : MonoBehaviour
{
    public static ShowToast instance;
    public static float VideoMinutes, VideoSeconds;

    public bool DownloadAsset, Photowish, Textwish, video, GeneralVideo, isGoToPlayer;
    public int isSplashLoad, GoBackFromDownload;
    public string panelMng, videoDir, videoOutputPath, userFileName;
    public string[] AssetbundelDetail;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ToAndroidClipBoard(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }
}
