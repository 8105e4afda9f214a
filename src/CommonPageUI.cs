/*
 * Keeps a page index within a range set by Init. OnNext and OnBack step the index by one and pass
 * the new value to the callback given to Init, so Init must run before either of them. SetPage
 * jumps to a clamped index without calling the callback. Each of these paths refreshes the next
 * and previous buttons so neither can move past an end.
 */
using UnityEngine;

public class CommonPageUI : MonoBehaviour
{
    int MaxIndex = 2;
    [SerializeField]
    UIButton Nextbtn;
    [SerializeField]
    UIButton Prevbtn;

    int minIndex;
    public int CurrentIndex;


    System.Action<int> Onclick;
    public void Init(int minindex, int maxindex, System.Action<int> onclick)
    {
        Onclick = onclick;
        MaxIndex = maxindex;
        minIndex = minindex;
    }

    public void SetPage(int index)
    {

       
        // Clamps into the Init range: with range 0..2, an index of 5 becomes 2 and -1 becomes 0.
        if (index > MaxIndex)
        {
            index = MaxIndex;
        }
        if (index < minIndex)
        {
            index = minIndex;
        }

        CurrentIndex = index;
        CheckBtnState();
             
    }

    public void OnNext()
    {
        
        // At the last page nothing changes and no callback fires.
        if (CurrentIndex >= MaxIndex)
            return;

        CurrentIndex++;
        Onclick(CurrentIndex);
        CheckBtnState();
        

    }
    public void OnBack()
    {

        if (CurrentIndex <= minIndex)
            return;
        CurrentIndex--;
        Onclick(CurrentIndex);
        CheckBtnState();
     


    }
    void CheckBtnState()
    {
        // When min and max are equal, both buttons end up disabled.
        if(CurrentIndex >= MaxIndex)
        {
            Nextbtn.isEnabled = false;
        }
        else
        {
            Nextbtn.isEnabled = true;
        }

        if (CurrentIndex <= minIndex)
        {
            Prevbtn.isEnabled = false;
        }
        else
        {
            Prevbtn.isEnabled = true;
        }
    }
}
