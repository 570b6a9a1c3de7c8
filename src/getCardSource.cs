using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads the picked photos into sprites and the names and birthday typed on the menu, for the
/// preview.
/// </summary>
public class getCardSource : MonoBehaviour
{
    public static getCardSource instance;
    public List<Sprite> Card_GetImages;
    public TextData data;

    void Awake()
    {
        instance = this;
        SelectCardCategory menu = SelectCardCategory.instance;
        List<string> names = new List<string>();
        foreach (InputField input in new InputField[] { menu.Bday_Input, menu.BdayGeneralText_Input })
        {
            if (input.text != string.Empty)
                names.Add(input.text);
        }
        data = new TextData();
        data.data = names.ToArray();
        data.Bdate = menu.Bday_Date.options[menu.Bday_Date.value].text;
        data.Bmonth = menu.Bday_Month.options[menu.Bday_Month.value].text;

        // GetSelectedImgPath stores the paths just before this scene loads.
        Card_GetImages = new List<Sprite>();
        foreach (string path in menu.Card_splitPath)
        {
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(path));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = Path.GetFileName(path);
            Card_GetImages.Add(sprite);
        }
    }
}
