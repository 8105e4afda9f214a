/*
 * Ties an integer key and a callback to a button's click, so that a click calls the callback with
 * that key. The static Active methods find or add this component on a GameObject, initialise it,
 * and can set the title label's text and color. Remove clears the key and callback but leaves the
 * component attached. Labels are looked up as children by names held in LocalizeKey.
 */
using UnityEngine;

/// <summary>
/// 인자로 받은 키에 대 액션 버튼을 자동으로 세팅해주는 클래스
/// 리스트 셀은 아니지만, 키에 따라 이벤트와 UI텍스트 클릭시 타는 이벤트가 다른경우가 있어서 
/// 니모니 스로니 라는 이벤트가 불릴때 버튼의 스킬에 따라 이벤트가 호출되는 구분을 위해서 만드는 클래스
/// </summary>
public class UIActionButton : MonoBehaviour
{
    int actionKey;
    System.Action<int> actionEvent;

    //인자로 키 인자로 이벤트를 받아서 등록하는 함수 내부에서 키 클릭시 등록된 키로 이벤트를 불러준다.
    public void Init(int activeKey, System.Action<int> actionEvent)
    {
        actionKey = activeKey;
        this.actionEvent = actionEvent;

        // Clear removes this same handler from the same UIButton. Without a UIButton, the key and
        // callback are stored but nothing calls OnClickItem.
        UIButton btn = GetComponent<UIButton>();
        if (btn != null)
            EventDelegate.Add(btn.onClick, OnClickItem);
    }

    public void Clear()
    {

        // Resets the key to 0 and drops the callback, so any later OnClickItem call does nothing.
        actionKey = 0;
        actionEvent = null;

        UIButton btn = GetComponent<UIButton>();
        if (btn != null)
            EventDelegate.Remove(btn.onClick, OnClickItem);
    }

    public void OnClickItem()
    {
        // Does nothing when no callback is set, as after Clear.
        if (actionEvent != null)
            actionEvent(actionKey);
    }


    public void SetLabel(string text)
    {
        UILabel i_label = transform.Find(LocalizeKey.Uuid_label_tittle).GetComponent<UILabel>();
        if (i_label != null)
            i_label.text = text;
    }

    public void SetLabel(string text, Color color)
    {
        // Writes to a different child than the one-argument SetLabel and SetLabelColor. It calls
        // MarkAsChanged so the label updates with the new color.
        UILabel i_label = transform.Find(LocalizeKey.Uuid_label_name).GetComponent<UILabel>();
        if (i_label != null)
        {
            i_label.text = text;
            i_label.color = color;
            i_label.MarkAsChanged();
        }
    }

    public void SetLabelColor(Color color)
    {
        UILabel i_label = transform.Find(LocalizeKey.Uuid_label_tittle).GetComponent<UILabel>();
        if (i_label != null)
        {
            i_label.color = color;
            i_label.MarkAsChanged();
        }
    }

    #region static - 특정 액션버튼은 아이템이 여러종류가 아닌데 주석을 남기고 이벤트를 다르게하고 데이터를 보내서 리스트 형태로 쓰고 있다.
    //그래서 스태틱으로 등록함수만 만들어서 사용

    static public UIActionButton Active(MonoBehaviour root, int actionKey, System.Action<int> actionEvent, string text = null, UIColor color = null)
    {

        if( root == null)
            return null;


        return Active(root.gameObject, actionKey, actionEvent, text, color);
    }

    static public UIActionButton Active(GameObject root, int actionKey, System.Action<int> actionEvent, string text = null, UIColor color = null)
    {

        UIActionButton i_comp = null;

        if (root != null)
        {
            i_comp = root.GetComponent<UIActionButton>();
        }

        if (root == null)
        {
            return null;
        }

        //없으면 붙여서 보낸다.
        if (i_comp == null)
            i_comp = root.AddComponent<UIActionButton>();

        if(i_comp != null)
        {
            i_comp.Init(actionKey, actionEvent);
            // Text and color are optional; a null value leaves that part of the title label as it
            // is.
            if (text != null)
            {
                i_comp.SetLabel(text);
            }

            if(color != null)
            {
                i_comp.SetLabelColor((Color)color);
            }
        }

  
        return i_comp;
    }


    /// <summary>
    /// Returns the component it cleared, or null when none is found.
    /// </summary>
    static public UIActionButton Remove(MonoBehaviour root)
    {
        if (root == null)
            return null;

        return Remove(root.gameObject);
    }

    static public UIActionButton Remove(GameObject root)
    {
        UIActionButton i_comp = root.GetComponent<UIActionButton>();

        if(i_comp != null)
            i_comp.Clear();

        return i_comp;

    }

    #endregion
}
