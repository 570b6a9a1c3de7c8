/*
 * Makes thumbnail buttons play a named animation on an animator from the arrays held by
 * SelectCardCategory.instance. The index is the name of the selected UI object. PressImage appears
 * on general-video presses and is hidden whenever this component is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ThumbnailBtnClick : MonoBehaviour
    {

    /// <summary>
    /// Every instance overwrites this in Start, so the one started last is kept.
    /// </summary>
    public static ThumbnailBtnClick instance;
        public GameObject PressImage;

    // Use this for initialization
    void Start()
    {
      instance = this;
    }

    // Update is called once per frame.
    void Update()
    {

    }
    public void OnDisable()
    {
        DefaultColorSet();
    }

    public void selectBdayQuate_thumblin(string videoanimName)
    {
        // The selected button's name must parse as an integer inside the array bounds. For
        // example, a button named "3" plays on QuateThumblingAnim[3], and a non-numeric name
        // throws FormatException.
        SelectCardCategory.instance.QuateThumblingAnim[int.Parse(EventSystem.current.currentSelectedGameObject.name)].Play(videoanimName);
    }
    public void selectBdayVideo_thumblin(string videoanimName)
    {
        SelectCardCategory.instance.VideoThumblingAnim[int.Parse(EventSystem.current.currentSelectedGameObject.name)].Play(videoanimName);
    }
    public void selectGeneralVideo_thumblin(string videoanimName)
    {
        PressImage.SetActive(true);
        SelectCardCategory.instance.GeneralThumblingAnim[int.Parse(EventSystem.current.currentSelectedGameObject.name)].Play(videoanimName);
    }
    public void selectBdayPhoto_thumblin(string animName)
    {
        SelectCardCategory.instance.photoThumblingAnim[int.Parse(EventSystem.current.currentSelectedGameObject.name)].Play(animName);
    }
    public void DefaultColorSet()
    {
        PressImage.SetActive(false);
    }
}
