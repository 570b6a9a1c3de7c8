/*
 * Fills a video preview's photo slots with the card images held by getCardSource, writes the name,
 * day and month texts, and estimates the video's running time. Start runs loadImage1 first, then
 * UpdateAnimClipTimes, then the text setup; the order matters because the special-theme padding in
 * loadImage1 changes the image count that the timing uses. The image list is shared through
 * getCardSource.instance and is changed in place. The estimated minutes and seconds are published
 * on ShowToast's static fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using VideoExport;
using DG.Tweening;
using DWP.LiveVideoPreview;
using UnityEngine.SceneManagement;

public class VideoImageLoop : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so other scripts reach the most recently awakened loop through this
    /// static field.
    /// </summary>
    public static VideoImageLoop instance;
    /// <summary>
    /// The number of slots is the threshold in both loadImage1 and UpdateAnimClipTimes. Slots are
    /// filled in index order.
    /// </summary>
    public Image[] VideoImg;
    

    public Animator MainpreviewAnim;

    /// <summary>
    /// Only the first min(this length, data.data length) texts receive names. Any texts beyond that
    /// keep their existing content.
    /// </summary>
    public Text[] YourName_BDay_video;
    public Text[] Date_Bday_video;
    public Text[] Month_Bday_video;
   
    public bool isSpecialTheme;

    [HideInInspector]
    public int remImage;
    public Image fadeImg;
    public Image bgImage;
    /// <summary>
    /// Holds per-photo display durations, used cyclically. With [2, 3] and four images, the photo
    /// time is 2+3+2+3 = 10.
    /// </summary>
    public float[] imgLength;
    /// <summary>
    /// Must contain at least three clips. Index 0 is treated as the intro, and either index 1 or
    /// index 2 is subtracted from the total, depending on the image count.
    /// </summary>
    public AnimationClip[] anim;
    /// <summary>
    /// This value is never reset, so each call to UpdateAnimClipTimes adds another estimate on top
    /// of it.
    /// </summary>
    float TotalTime;
    /// <summary>
    /// Persists between calls and is reset only in Start. It controls when imgLength wraps in the
    /// branches where the image count differs from the slot count.
    /// </summary>
    int initilizeIndex;

    /// <summary>
    /// Indexed by DateTime.Month - 1, because Month runs from 1 to 12.
    /// </summary>
    string[] FullMonth = new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

    private void Awake()
    {
        instance = this;
    }
    public void UpdateAnimClipTimes()
    {
        float Extratime = 0;
        float subAmount = 0;
        float introTime = 0;
        float totalClipTime = 0;
        float clipTime = 0;


        // If reading one clip's length throws, for example on a null entry, the exception is
        // caught and that clip contributes nothing to totalClipTime.
        for (int i = 0; i < anim.Length; i++)
        {
            try
            {
                AnimationClip[] clips =
                    MainpreviewAnim.runtimeAnimatorController.animationClips;

                clipTime = anim[i].length;
                totalClipTime = totalClipTime + clipTime;
            }
            catch (Exception ex)
            {
                ShowToast.instance.ToAndroidClipBoard("Anim  : " + anim.Length);

            }
        }




        // These three lookups run outside any try block.
        introTime = anim[0].length;
        subAmount = anim[1].length;
        Extratime = anim[2].length;

        float photosTime = 0;
        int num = 0;
        // Both themes use the same formula. Only the branch condition differs: an exact match
        // here, and count <= slots in the special theme.
        if (!isSpecialTheme)
        {
            ShowToast.instance.ToAndroidClipBoard("IF Special");

            if (getCardSource.instance.Card_GetImages.Count == VideoImg.Length)
            {
                try
                {
                    for (int i = 0; i < getCardSource.instance.Card_GetImages.Count; i++)
                    {
                        // num walks imgLength cyclically, wrapping to 0 after its last entry.
                        photosTime = photosTime + imgLength[num];

                        if (num == imgLength.Length - 1)
                        {
                            num = 0;
                            Debug.Log("aavyo" + i);
                        }
                        else
                        {
                            num++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowToast.instance.ToAndroidClipBoard("image Length : " + num);

                }

                Debug.Log("IF Image same : " + Extratime);
                // Example: clips [2, 3, 1.5] give totalClipTime 6.5. With 10 seconds of photos,
                // the result is 0 + 6.5 - 2 + 10 - 1.5 = 13.
                TotalTime = TotalTime + totalClipTime - introTime + photosTime - Extratime;
            }
            else
            {

                try
                {
                    for (int i = 0; i < getCardSource.instance.Card_GetImages.Count; i++)
                    {
                        photosTime = photosTime + imgLength[num];

                        // The wrap is decided by initilizeIndex rather than num. Both advance
                        // together, so they stay equal only when initilizeIndex starts at 0. An
                        // out-of-range index is caught, leaving photosTime partly summed.
                        if (initilizeIndex == imgLength.Length - 1)
                        {
                            num = 0;

                            initilizeIndex = 0;
                            Debug.Log("aavyo" + i);
                        }
                        else
                        {
                            num++;
                            initilizeIndex++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowToast.instance.ToAndroidClipBoard("Else image Length : " + num);

                }

                Debug.Log("IF Image Greater :" + subAmount);
                TotalTime = TotalTime + totalClipTime - introTime + photosTime - subAmount;
            }

        }



        else
        {
            ShowToast.instance.ToAndroidClipBoard("Else Special");

            // After loadImage1's padding, a special-theme list holds at least as many images as
            // there are slots, unless it was larger to begin with.
            if (getCardSource.instance.Card_GetImages.Count <= VideoImg.Length)
            {
                try
                {
                    for (int i = 0; i < getCardSource.instance.Card_GetImages.Count; i++)
                    {
                        photosTime = photosTime + imgLength[num];

                        if (num == imgLength.Length - 1)
                        {
                            num = 0;
                            Debug.Log("aavyo" + i);
                        }
                        else
                        {
                            num++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowToast.instance.ToAndroidClipBoard("image Length : " + num);

                }

                Debug.Log("IF Image same : " + Extratime);
                TotalTime = TotalTime + totalClipTime - introTime + photosTime - Extratime;
            }
            else
            {

                try
                {
                    for (int i = 0; i < getCardSource.instance.Card_GetImages.Count; i++)
                    {
                        photosTime = photosTime + imgLength[num];

                        if (initilizeIndex == imgLength.Length - 1)
                        {
                            num = 0;

                            initilizeIndex = 0;
                            Debug.Log("aavyo" + i);
                        }
                        else
                        {
                            num++;
                            initilizeIndex++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowToast.instance.ToAndroidClipBoard("Else image Length : " + num);

                }

                Debug.Log("IF Image Greater :" + subAmount);
                TotalTime = TotalTime + totalClipTime - introTime + photosTime - subAmount;
            }
        }



        // The timer string rounds to the nearest second, while the published values are not
        // rounded. For 13.7, the timer shows "00:14", but minutes is 0 and seconds is 13.7.
        float minutes = Mathf.Floor(TotalTime / 60);
        float seconds = TotalTime % 60;
        string timer = string.Format("{0:00}:{1:00}", Mathf.Floor((TotalTime + 0.5f) / 60), Mathf.Floor(TotalTime + 0.5f) % 60);
        ShowToast.instance.ToAndroidClipBoard("Video Time : " + timer);
        ShowToast.VideoMinutes = minutes;
        ShowToast.VideoSeconds = seconds;


    }


    public void PauseAnim()
    {
        MainpreviewAnim.enabled = false;
    }

    public void ResumeAnim()
    {
        MainpreviewAnim.enabled = true;
    }
    void Start()
    {
        initilizeIndex = 0;
        loadImage1();

        UpdateAnimClipTimes();

        int nameCount = 0;
        try
        {
            if (getCardSource.instance.data.data != null)
            {
                if (getCardSource.instance.data.data.Length > 0)
                {

                    // nameCount becomes the smaller of the two lengths, so neither array is
                    // indexed past its end.
                    if (YourName_BDay_video.Length > getCardSource.instance.data.data.Length)
                    {
                        nameCount = getCardSource.instance.data.data.Length;
                    }
                    else
                    {
                        nameCount = YourName_BDay_video.Length;
                    }



                    for (int i = 0; i < nameCount; i++)
                    {
                        try
                        {
                            // The first name becomes the export file name. An empty name array
                            // falls back to "MyVideo", and a null array leaves the file name
                            // unchanged.
                            if (i == 0)
                            {
                                ShowToast.instance.userFileName = getCardSource.instance.data.data[0];
                            }
                        }
                        catch (Exception ex)
                        {
                            ShowToast.instance.userFileName = "MyVideo";
                        }





                        YourName_BDay_video[i].text = getCardSource.instance.data.data[i];
                    }
                }
                else
                {
                    ShowToast.instance.userFileName = "MyVideo";
                }
            }
        }
        catch (Exception ex)
        {
            ShowToast.instance.ToAndroidClipBoard(" S1 : " + ex.Message);

        }

        // The day and month fall back to today's values, both when the card data lacks them and
        // when reading them throws.
        int currentMonth = DateTime.Now.Month;
        string currentDay = DateTime.Now.Day.ToString();
        try
        {

            if (getCardSource.instance.data.Bdate != null)
            {
                for (int i = 0; i < Date_Bday_video.Length; i++)
                {
                    Date_Bday_video[i].text = getCardSource.instance.data.Bdate;
                }
            }
            else
            {
                for (int i = 0; i < Date_Bday_video.Length; i++)
                {
                    Date_Bday_video[i].text = currentDay;
                }

            }
        }
        catch (Exception ex)
        {
            ShowToast.instance.ToAndroidClipBoard("S2 : " + ex.Message);
            for (int i = 0; i < Date_Bday_video.Length; i++)
            {
                Date_Bday_video[i].text = currentDay;
            }
        }

        try
        {
            if (getCardSource.instance.data.Bmonth != null)
            {
                for (int i = 0; i < Month_Bday_video.Length; i++)
                {
                    Month_Bday_video[i].text = getCardSource.instance.data.Bmonth;
                }
            }
            else
            {
                for (int i = 0; i < Month_Bday_video.Length; i++)
                {
                    Month_Bday_video[i].text = FullMonth[currentMonth - 1];
                }

            }

        }
        catch (Exception ex)
        {
            ShowToast.instance.ToAndroidClipBoard("S3 : " + ex.Message);
            for (int i = 0; i < Month_Bday_video.Length; i++)
            {
                Month_Bday_video[i].text = FullMonth[currentMonth - 1];
            }

        }




    }

    /// <summary>
    /// Re-running loadImage1 does not pad again, because the special-theme list already holds at
    /// least as many images as there are slots. It does reassign the sprites and recompute
    /// remImage.
    /// </summary>
    public void Startvideoloop()
    {
        loadImage1();

    }

    public void loadImage1()
    {
        

        if (isSpecialTheme)
        {
            // Pads by repeating images from the start of the list until the count equals the
            // number of slots. With 2 images and 5 slots, i runs 1..3 and appends images 0, 1, 0.
            // Element 0 is indexed, so at least one image is required.
            if (getCardSource.instance.Card_GetImages.Count < VideoImg.Length)
            {
                int number = 0;
                for (int i = getCardSource.instance.Card_GetImages.Count-1; i < VideoImg.Length-1; i++)
                {
                    if (number == getCardSource.instance.Card_GetImages.Count)
                    {
                        number = 0;

                    }

                    getCardSource.instance.Card_GetImages.Add(getCardSource.instance.Card_GetImages[number]);
                    number++;
                }

            }
        }
            // Starts from the full count and is reduced below by however many images were placed.
            remImage = getCardSource.instance.Card_GetImages.Count;
        if (getCardSource.instance.Card_GetImages.Count >= VideoImg.Length)
        {
            // Only the first VideoImg.Length images are shown. The rest are counted in remImage.
            for (int i = 0; i < VideoImg.Length; i++)
            {
                // A zero sizeDelta makes the rect's size equal to the area between its anchors.
                VideoImg[i].rectTransform.sizeDelta = new Vector2(0, 0);
                VideoImg[i].GetComponent<Image>().sprite = getCardSource.instance.Card_GetImages[i];
                

                // Each child of a slot receives the same sprite, so every child needs an Image
                // component.
                if (VideoImg[i].transform.GetChildCount() > 0)
                {
                    for (int j = 0; j < VideoImg[i].transform.GetChildCount(); j++)
                    {
                        VideoImg[i].transform.GetChild(j).GetComponent<Image>().sprite = getCardSource.instance.Card_GetImages[i];
                    }
                }
            }
            remImage = remImage - VideoImg.Length;
        }






        else
        {
            // With fewer images than slots, the slots past the image count keep whatever sprite
            // they already had.
            for (int i = 0; i < getCardSource.instance.Card_GetImages.Count; i++)
            {
                VideoImg[i].rectTransform.sizeDelta = new Vector2(0, 0);
                VideoImg[i].GetComponent<Image>().sprite = getCardSource.instance.Card_GetImages[i];



                if (VideoImg[i].transform.GetChildCount() > 0)
                {
                    for (int j = 0; j < VideoImg[i].transform.GetChildCount(); j++)
                    {


                        VideoImg[i].transform.GetChild(j).GetComponent<Image>().sprite = getCardSource.instance.Card_GetImages[i];



                    }
                }

            }
            // The fade overlay and its children copy the sprite of the last filled slot.
            fadeImg.GetComponent<Image>().sprite = VideoImg[getCardSource.instance.Card_GetImages.Count - 1].GetComponent<Image>().sprite;
            if (fadeImg.transform.GetChildCount() > 0)
            {
                for (int j = 0; j < fadeImg.transform.GetChildCount(); j++)
                {
                    fadeImg.transform.GetChild(j).GetComponent<Image>().sprite = VideoImg[getCardSource.instance.Card_GetImages.Count - 1].GetComponent<Image>().sprite;
                }
            }
            // Always reaches zero here, because every image was placed in a slot.
            remImage = remImage - getCardSource.instance.Card_GetImages.Count;
        }
    }



}
