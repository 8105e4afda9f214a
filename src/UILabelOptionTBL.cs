/*
 * Loads label style presets keyed by ID: a font style, an effect style with its color, an optional
 * top and bottom gradient, and character spacing. Colors are stored as integer channels from 0 to
 * 255 and become Color values on read, each channel divided by 255. GetData looks up a preset by
 * ID and logs an error when a loaded table lacks that ID.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class UILabelEffectData
{
    public int styleID;
    public int colorR;
    public int colorG;
    public int colorB;
    public int colorA;
    /// <summary>
    /// Defaults to (1, 1), but the loader always replaces it with the values from the spacing
    /// columns.
    /// </summary>
    public Vector2 spacing = Vector2.one;


    public UILabel.Effect style { get { return (UILabel.Effect)styleID; } }
    /// <summary>
    /// Each channel is divided by 255, so 255 gives 1.0 and 128 gives about 0.502. Values outside 0
    /// to 255 are not clamped here.
    /// </summary>
    public Color color { get { return new Color((float)colorR / 255, (float)colorG / 255, (float)colorB / 255, (float)colorA / 255); } }
}

public class UILabelGradationData
{
    /// <summary>
    /// Comes from a flag column: any positive integer turns the gradient on, and zero or a negative
    /// number leaves it off.
    /// </summary>
    public bool isGradation;

    public int topColorR;
    public int topColorG;
    public int topColorB;
    public int topColorA;

    public int botColorR;
    public int botColorG;
    public int botColorB;
    public int botColorA;

    /// <summary>
    /// The top and bottom colors each get the same conversion as the effect color, from 0–255 to
    /// 0–1.
    /// </summary>
    public Color topColor { get { return new Color((float)topColorR / 255, (float)topColorG / 255, (float)topColorB / 255, (float)topColorA / 255); } }
    public Color botColor { get { return new Color((float)botColorR / 255, (float)botColorG / 255, (float)botColorB / 255, (float)botColorA / 255); } }
}

public class LabelOptionData
{
    public LabelOptionData()
    {
        effect = new UILabelEffectData();
        gradation = new UILabelGradationData();
    }

    public int uID;
    public int fontStyleID;

    public UILabelEffectData effect;
    public UILabelGradationData gradation;

    /// <summary>
    /// The loader writes spacing into effect.spacing and never assigns this field.
    /// </summary>
    public Vector2 spacing;

    public FontStyle fontStyle { get { return (FontStyle)fontStyleID; } }
}

public class UILabelOptionTBL : Singleton<UILabelOptionTBL>, ITable
{
    public UILabelOptionTBL()
    {
        dicData = new Dictionary<int, LabelOptionData>();
    }

    #region Member

    /// <summary>
    /// Created in the constructor. Destroy empties it but keeps the same dictionary.
    /// </summary>
    Dictionary<int, LabelOptionData> dicData;

    #endregion

    #region Operation

    public override string ToString()
    {
        //DEBUG_NEVER_USE_ME(デバッグ用)
        return string.Format("{0} count={1}", typeof(UILabelOptionTBL), dicData.Count);
    }

    public bool Initialize()       //讀取資料
    {
        return LoadData(DefineTable.path, DefineTable.file_UI_LabelOption);
    }

    public void Destroy()       //銷毀資料
    {
        dicData.Clear();
    }

    #endregion
    #region Process

    bool LoadData(string path, string file)     //讀取資料
    {
        TableReader tr = new TableReader();

        if (tr.Open(path, file))
        {
            string[] strArray;
            LabelOptionData data = null;
            float x, y;

            while (tr.ReadLine(out strArray))
            {
                int i = 0;
                data = new LabelOptionData();
                // Twenty columns: ID, font style, effect style, effect RGBA, gradient flag, top
                // RGBA, bottom RGBA, then spacing x and y.
                data.uID = int.Parse(strArray[i++]);
                data.fontStyleID = int.Parse(strArray[i++]);
                // These replace the objects the LabelOptionData constructor made, so each loaded
                // row gets fresh sub-objects.
                data.effect = new UILabelEffectData();
                data.effect.styleID = int.Parse(strArray[i++]);
                data.effect.colorR = int.Parse(strArray[i++]);
                data.effect.colorG = int.Parse(strArray[i++]);
                data.effect.colorB = int.Parse(strArray[i++]);
                data.effect.colorA = int.Parse(strArray[i++]);
                data.gradation = new UILabelGradationData();
                data.gradation.isGradation = int.Parse(strArray[i++]) > 0 ? true : false;
                data.gradation.topColorR = int.Parse(strArray[i++]);
                data.gradation.topColorG = int.Parse(strArray[i++]);
                data.gradation.topColorB = int.Parse(strArray[i++]);
                data.gradation.topColorA = int.Parse(strArray[i++]);
                data.gradation.botColorR = int.Parse(strArray[i++]);
                data.gradation.botColorG = int.Parse(strArray[i++]);
                data.gradation.botColorB = int.Parse(strArray[i++]);
                data.gradation.botColorA = int.Parse(strArray[i++]);

                //加入spacing設定
                {
                    // float.Parse uses the invariant culture's decimal separator.
                    x = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                    y = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                    data.effect.spacing = new Vector2(x, y);
                }

                // A duplicate ID makes Add throw and stops the load.
                dicData.Add(data.uID, data);
            }

            tr.Close();
        }
        else
        {
            return false;
        }

        return true;
    }

    #endregion

    public static LabelOptionData GetData(int nID)
    {
        LabelOptionData val = null;

        if (Inst.dicData == null)
            {
            return val;
            }
        // An empty table, for example before Initialize or after Destroy, returns null without
        // logging. Only a lookup that misses in a loaded table logs an error.
        if (Inst.dicData.Count == 0)
        {
            return val;
        }
        if (!Inst.dicData.TryGetValue(nID, out val))
        {
            Debug.LogErrorFormat("[{0}] ID[{1}] label option is not found.", Inst.ToString(), nID);
        }
        return val;
    }
}
