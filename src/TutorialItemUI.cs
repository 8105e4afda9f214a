/*
 * Shows one tutorial step. Apply turns on the panel matching the step's type, writes the step
 * text, places the panel and its pointer or box images from the step data, and leaves the item
 * hidden for its owner to show. OnNext reports the step number through onNext or onAction, so the
 * owner must assign both first.
 */
using System;
using UnityEngine;

public class TutorialItemUI : MonoBehaviour
{
    /// <summary>
    /// Indexed by data.type; entry 6 is an extra panel shown only alongside type 4.
    /// </summary>
    [SerializeField] GameObject[] Type = new GameObject[7];
    [SerializeField] UILabel[] label_Desc = new UILabel[4];
    [SerializeField] UISprite sprite_box;
    [SerializeField] GameObject[] sprite_icon = new GameObject[2];

    public Action<int> onNext;
    public Action<int> onAction;
    public GameObject currentType;
    public UILabel currentLabel;

    TutorialStepData data;

    public void Apply(TutorialStepData _data, TutorialUI parent)
    {
        data = _data;

        // 타입설정
        for (int i = 0; i < Type.Length; i++)
        {
            if (data.type != i)
            {
                Type[i].SetActive(false);
            }
            else
            {
                Type[i].SetActive(true);
                currentType = Type[i];
            }

            // Only types below label_Desc.Length (0–3) get their own label; type 4 text goes to
            // label_Desc[3] along with Type[6].
            if (data.type == i && label_Desc.Length > i)
            {
                UIUtil.SetLabel(label_Desc[i], data.nString);
                currentLabel = label_Desc[i];
            }

            if (data.type == 4)
            {
                Type[6].SetActive(true);
                UIUtil.SetLabel(label_Desc[3], data.nString);
            }
            else
            {
                Type[6].SetActive(false);
            }
        }

        SetPosition(currentType, _data, parent, data.typePosX, data.typePosY);
        SetSubImage(_data, parent);

        gameObject.SetActive(false);
    }

    public void OnNext()
    {
        // An action of 0 advances the tutorial; any other value asks the owner to perform the
        // step. Both pass the step number, and the sound plays either way.
        if (data.action == 0)
        {
            onNext(data.Number);
        }
        else
        {
            onAction(data.Number);
        }

        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    /// <summary>
    /// Anchor -1 clears anchoring and falls through to a plain local position. Otherwise anchor % 2
    /// picks the horizontal side and anchor / 2 the vertical one (anchor 2 gives 0 and 1), offset
    /// by posx/posy and sized by the widget. Without a UIWidget, the local position is used
    /// whatever the anchor.
    /// </summary>
    void SetPosition(GameObject go, TutorialStepData _data, TutorialUI parent, int posx, int posy)
    {
        var widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            if (data.anchor == -1)
            {
                widget.SetAnchor((Transform)null);
            }
            else
            {
                widget.SetAnchor(parent.gameObject, data.anchor % 2, posx,
                                                    data.anchor / 2, posy,
                                                    data.anchor % 2, posx + widget.width,
                                                    data.anchor / 2, posy + widget.height);
                return;
            }
        }

        go.transform.localPosition = new Vector3(posx, posy);
    }

    /// <summary>
    /// All images are hidden first, and only entries that are not -1 are shown again. Entry i
    /// drives sprite_icon[i].
    /// </summary>
    void SetSubImage(TutorialStepData _data, TutorialUI parent)
    {
        foreach (var go in sprite_icon)
        {
            go.SetActive(false);
        }

        sprite_box.gameObject.SetActive(false);

        // 이미지타입설정
        for (int i = 0; i < data.imageType.Length; i++)
        {
            if (data.imageType[i] == -1)
            {
                continue;
            }

            // box
            if (data.imageType[i] == 4)
            {
                sprite_box.gameObject.SetActive(true);
                sprite_box.transform.localPosition = new Vector3(data.imagePosX[i], data.imagePosY[i]);
                sprite_box.width = data.imagewidth;
                sprite_box.height = data.imageHeight;
                continue;
            }

            // Type 5 shows the step's own sprite at native size with its movement tween off. Other
            // values rotate the pointer by value × 90 degrees (2 gives 180) and keep the tween on.
            if (data.imageType[i] == 5)
            {
                sprite_icon[i].gameObject.GetComponentInChildren<UISprite>().spriteName = data.spriteName;
                sprite_icon[i].gameObject.GetComponentInChildren<UISprite>().MakePixelPerfect();
                sprite_icon[i].gameObject.GetComponentInChildren<UISprite>().GetComponent<TweenPosition>().enabled = false;
            }
            else
            {
                sprite_icon[i].transform.localEulerAngles = new Vector3(0, 0, data.imageType[i] * 90);
                sprite_icon[i].gameObject.GetComponentInChildren<UISprite>().GetComponent<TweenPosition>().enabled = true;
            }

            sprite_icon[i].gameObject.SetActive(true);

            // Only the first icon is anchored through SetPosition; the others use a plain local
            // position.
            if (i != 0)
            {
                sprite_icon[i].transform.localPosition = new Vector3(data.imagePosX[i], data.imagePosY[i]);
            }
            else
            {
                SetPosition(sprite_icon[i], _data, parent, data.imagePosX[i], data.imagePosY[i]);
            }
        }
    }
}
