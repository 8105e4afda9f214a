/// <summary>
/// One tutorial of the tutorial table and how far the player got with it: done (bComplete, as
/// the server keeps it), and for the run in progress whether it started and ended.
/// </summary>
public class Tutorial
{
	public TutorialInfoData data { get; private set; }
	public bool bComplete;
	public bool bStart { get; private set; }
	public bool bEnd { get; private set; }

	public Tutorial(TutorialInfoData data)
	{
		this.data = data;
	}

	public void Reset()
	{
		bStart = false;
		bEnd = false;
	}

	public void Start()
	{
		bStart = true;
	}

	public void SetEnd(bool end)
	{
		bEnd = end;
	}
}
