/// <summary>
/// Places markers for the batter and base runners on a minimap widget, and shows the minimap only
/// in the Control state. OnEnter sets visibility and, when visible, calls Apply. Apply measures the
/// stadium from the base positions and reads the widget size the first time it runs. OnUpdate calls
/// Refresh, which fills four marker slots: slot 3 for the current batter and slots 0 to 2 for the
/// runners on first to third. A marker is hidden when there is no player, or when its runner is
/// out, has scored or has run state None.
/// </summary>
public class MatchMinimapUI : UIBase, Match.IGameStateUI
{
	[UnityEngine.SerializeField]
	private UIWidget widget_Minimap;

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject[] item_MinimapItem;

	[UnityEngine.SerializeField]
	private UILabel[] label_Speed;

	private bool isInit;

	public UnityEngine.Vector2 stadiumSize
	{
		get;
		private set;
	}

	public UnityEngine.Vector2 minimapSize
	{
		get;
		private set;
	}

	public UnityEngine.Vector2 minimapHB
	{
		get;
		private set;
	}

	private Match.GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	public void Apply()
	{
		if (isInit)
		{
			return;
		}
		// Each entry comes from casting the index 0 to 3 to BaseType. Width is the x distance from
		// entry 0 to entry 2, and depth is the z distance from entry 1 to entry 3.
		UnityEngine.Vector3[] basePositions = new UnityEngine.Vector3[4];
		for (int i = 0; i < basePositions.Length; i++)
		{
			basePositions[i] = Match.Utility.GetBasePos((Match.BaseType)i);
		}
		float width = basePositions[0].x - basePositions[2].x;
		float depth = basePositions[1].z - basePositions[3].z;
		stadiumSize = new UnityEngine.Vector2(width, depth);
		if (widget_Minimap != null)
		{
			minimapHB = widget_Minimap.transform.localPosition;
			minimapSize = new UnityEngine.Vector2(widget_Minimap.width, widget_Minimap.height);
		}
		// Because of this flag, later entries into Control reuse the first measurements, even if
		// the widget is resized afterwards.
		isInit = true;
	}

	public void Refresh()
	{
		SetRunnerPosition(3, gameMgr.attackTeam.curBatter);
		SetRunnerPosition(0, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
		SetRunnerPosition(1, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
		SetRunnerPosition(2, gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));
	}

	public void SetRunnerPosition(int nBase, Match.Player runner)
	{
		if (runner == null)
		{
			item_MinimapItem[nBase].SetActive(false);
		}
		else
		{
			// The aiAttack null check must come before IsShowRunner, which reads aiAttack.isOut
			// without checking for null.
			if (runner.aiAttack != null && IsAvailable() && IsAvailable(nBase) && IsShowRunner(runner))
			{
				item_MinimapItem[nBase].SetActive(true);
				UnityEngine.Vector3 footStepPos = runner.GetFootStepPos();
				// This divides by stadiumSize, so Apply must have run first. Each axis scales by
				// the minimap size over the stadium size. For example, a 200-wide minimap and a
				// 100-wide stadium give a scale of 2, so a footstep x of 10 becomes a local x of
				// 20. World z maps to the marker's local y.
				float scaleX = minimapSize.x / stadiumSize.x;
				UnityEngine.Vector3 localPosition = new UnityEngine.Vector2(scaleX * footStepPos.x, footStepPos.z * (minimapSize.y / stadiumSize.y));
				item_MinimapItem[nBase].transform.localPosition = localPosition;
				// label_Speed can be shorter than the marker array, and a slot with no label
				// simply gets no speed text.
				if (nBase < label_Speed.Length && label_Speed[nBase] != null)
				{
					float status = runner.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed);
					UIUtil.SetLabel(label_Speed[nBase], Manage.Utility.GetStringFormat(910135, new object[1]
					{
						status.ToString()
					}));
				}
			}
			else
			{
				item_MinimapItem[nBase].SetActive(false);
			}
		}
	}

	private bool IsAvailable()
	{
		return item_MinimapItem != null && item_MinimapItem.Length > 0;
	}

	private bool IsAvailable(int nBase)
	{
		return item_MinimapItem.Length > nBase && item_MinimapItem[nBase] != null;
	}

	private bool IsShowRunner(Match.Player runner)
	{
		if (runner == null)
		{
			return false;
		}
		// Runners who are out or have scored, and those with runState None, are hidden.
		if (runner.aiAttack.isOut)
		{
			return false;
		}
		if (runner.aiAttack.isScore)
		{
			return false;
		}
		if (runner.runState == E_RUN_STATE.None)
		{
			return false;
		}
		return true;
	}

	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if (isActive)
		{
			Apply();
		}
	}

	public void OnUpdate(Match.StateType state)
	{
		Refresh();
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool active = false;
		// Every state other than Control hides the minimap.
		if (state == Match.StateType.Control)
		{
			active = true;
		}
		SetActive(active);
	}
}
