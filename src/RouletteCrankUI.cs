using UnityEngine;
using System.Collections;

/// <summary>
/// The roulette wheel: its eight slot items and the spin that stops on the slot the server drew.
/// </summary>
public class RouletteCrankUI : UIBase
{
    [SerializeField] Unit.ItemUnitUI[] slot_Items = new Unit.ItemUnitUI[8];
    [SerializeField] Transform tf_Wheel;
    [SerializeField] float spinTime = 2.0f;

    public System.Action onFinished;

    public bool isPlaying { get; private set; }

    Roulette.eType rouletteType;

    RouletteManager rouletteMgr
    { get{ return Singleton<RouletteManager>.Inst; } }

    //! 룰렛 종류를 정하고 슬롯을 채움.
    public void Apply(Roulette.eType type)
    {
        rouletteType = type;
        Refresh();
    }

    //! 슬롯을 다시 그림, 돌던 바퀴는 멈춤.
    public void Refresh()
    {
        StopAllCoroutines();
        isPlaying = false;

        for( int i = 0; i < slot_Items.Length; ++i ) {
            var item = rouletteMgr.GetRouletteItemBySlotIndex(rouletteType, (byte)i);
            UIUtil.SetActive(slot_Items[i], null != item);
            if( null != item && null != slot_Items[i] )
                slot_Items[i].Apply(new ItemUnit(item.itemID, item.itemCount));
        }
    }

    //! 바퀴를 돌려 slotIndex에서 멈춤.
    public void Action(int slotIndex)
    {
        StopAllCoroutines();
        StartCoroutine(Spin(slotIndex));
    }

    IEnumerator Spin(int slotIndex)
    {
        isPlaying = true;

        // Two full turns, then the wheel stops with the drawn slot on top.
        float slotAngle = 360f / slot_Items.Length;
        float endAngle = -(720f + slotIndex * slotAngle);
        float time = 0f;
        while( time < spinTime ) {
            time += Time.deltaTime;
            SetWheelAngle(endAngle * Mathf.Clamp01(time / spinTime));
            yield return null;
        }
        SetWheelAngle(endAngle);

        isPlaying = false;
        if( null != onFinished )
            onFinished();
    }

    void SetWheelAngle(float angle)
    {
        if( null != tf_Wheel )
            tf_Wheel.localRotation = Quaternion.Euler(0f, 0f, angle);
    }
}
