using UnityEngine;

/// <summary>
/// The roulette's play buttons and counter: one spin, or up to maxPlayCount spins in a row until
/// broken.
/// </summary>
public class RouletteControlUI : UIBase
{
    [SerializeField] GameObject go_PlayButtons;
    [SerializeField] GameObject go_BreakButton;
    [SerializeField] UILabel label_PlayCount;
    [SerializeField] UISprite sprite_TicketIcon;
    [SerializeField] UILabel label_TicketCount;

    public int maxPlayCount = 10;

    public bool isPlaying { get; private set; }
    public bool isContinue { get; private set; }
    public int curPlayCount { get; private set; }

    //! 이번 회차의 결과 위치(0부터).
    public int getPlayIndex { get { return curPlayCount - 1; } }

    Roulette.eType rouletteType;

    public void Apply(Roulette.eType type)
    {
        rouletteType = type;
        Break();
    }

    //! 돌리기 시작, isContinue면 연속.
    public void Active(bool isContinue)
    {
        this.isContinue = isContinue;
        isPlaying = true;
        curPlayCount = 0;

        UIUtil.SetActive(go_PlayButtons, false);
        UIUtil.SetActive(go_BreakButton, isContinue);
        Refresh();
    }

    //! 서버가 결과를 줄 때마다 한 회.
    public void Action()
    {
        ++curPlayCount;
        Refresh();
    }

    public void Break()
    {
        isPlaying = false;
        isContinue = false;

        UIUtil.SetActive(go_PlayButtons, true);
        UIUtil.SetActive(go_BreakButton, false);
        Refresh();
    }

    public void Refresh()
    {
        UIUtil.SetLabel(label_PlayCount, string.Format("{0}/{1}", curPlayCount, maxPlayCount));
        UIUtil.SetLabel(label_TicketCount, Roulette.App.Utility.GetTicketCount(rouletteType).ToString());
        UIUtil.SetSprite(sprite_TicketIcon, Roulette.App.Utility.GetTicketIcon(rouletteType));
    }
}
