using UnityEngine;

/// <summary>
/// Holds the theme ids in the order of the general theme toggles.
/// </summary>
public class SplaceDataDownload : MonoBehaviour
{
    public static SplaceDataDownload instance;
    public int[] videoId;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
