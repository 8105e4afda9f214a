/*
 * Keeps the mail tab's paged list of received mail and passes requests and replies between the
 * mail UI, the protocol sender and the server. Enter resets the store, wires the UI's list,
 * receive and delete callbacks to the Send methods, and requests the first page. RecvMailList,
 * ReceiveMail and RecvDeleteMail apply server replies to the RecvMailDatas store, then refresh the
 * UI and the tab counts. totalCount is the count reported by the server, while recvCount is how
 * many entries are loaded locally.
 */
using System.Collections.Generic;

public class MailGroupScene : MailBoxSubScene
{
	private MailGroupUI MailSceneUI;

	/// <summary>
	/// Page size used to turn the number of loaded entries into the next page number to request.
	/// </summary>
	public static int MAIL_PAGE_COUNT = 50;

	public MailGroupScene.RecvMailDatas recvMailData
	{
		get;
		private set;
	}

	public int totalCount => (recvMailData != null) ? recvMailData.totalCount : 0;

	public int recvCount => (recvMailData != null) ? recvMailData.lstCount : 0;

	public MailGroupScene(MailBoxScene root)
		: base(root, MailBoxSubScene.Type.Mail)
	{
	}

	public override void Enter()
	{
		base.Enter();
		recvMailData = new MailGroupScene.RecvMailDatas();
		recvMailData.Reset();
		Manage.Utility.CheckNoticeMark_Mail(0);
		MainBottomUI.Active(MainBottomUI.Type.Default);
		MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(981000));
		MailSceneUI = sceneUI.ActiveMailUI();
		if (MailSceneUI != null)
		{
			MailSceneUI.Apply(SendMailList, SendMailRecv, SendMailDelete);
		}
		// After Reset, totalCount is 0, so passing -1 makes the check in SendMailList pass and the
		// first page is requested.
		SendMailList(-1);
	}

	public override void Exit()
	{
		sceneUI.InActiveMailUI();
		MailSceneUI = null;
		base.Exit();
	}

	/// <summary>
	/// A request is sent only if the total is greater than ncount. The page number comes from the
	/// entries already loaded, e.g. 75 loaded gives 75 / 50 + 1 = 2, and is sent as a byte.
	/// </summary>
	public void SendMailList(int ncount)
	{
		if (totalCount > ncount)
		{
			ncount = recvCount / MAIL_PAGE_COUNT + 1;
			sceneProtocol.OnSend_R_MAIL_LIST((byte)ncount);
		}
	}

	public void RecvMailList(int totalCnt, List<MailData> lstData)
	{
		if (recvMailData != null)
		{
			recvMailData.SetTotalCount(totalCnt);
			recvMailData.AddData(lstData);
			MailSceneUI.Adjust(recvMailData);
			MailSceneUI.Refresh(recvMailData);
			sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, recvMailData.totalCount);
		}
	}

	public void SendMailRecv(List<MailData> maillist)
	{
		sceneProtocol.OnSend_MAIL_RECV(maillist);
	}

	public void ReceiveMail(List<int> openMailUIDs, out List<MailData> openMailInfo)
	{
		// Lowers the total by the number of UIDs passed in, whether or not each one is in the
		// local list.
		recvMailData.SetTotalCount(totalCount - openMailUIDs.Count);
		recvMailData.RemoveData(openMailUIDs);
		MailSceneUI.ReceiveMail(openMailUIDs, out openMailInfo);
		sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, recvMailData.totalCount);
		sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Inven, Singleton<ItemManager>.Inst.GetCountWithOutUniform());
	}

	public void SendMailDelete(int nMailUID)
	{
		sceneProtocol.OnSend_MAIL_DELETE(nMailUID);
	}

	public void RecvDeleteMail(int nMailUID)
	{
		recvMailData.SetTotalCount(totalCount - 1);
		recvMailData.RemoveData(nMailUID);
		MailSceneUI.DeleteMail(nMailUID);
		sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, recvMailData.totalCount);
	}

	/// <summary>
	/// Stores received mail entries, unique by nMailUID, together with the server's total count;
	/// the list is only created on the first add.
	/// </summary>
	public class RecvMailDatas
	{
		public int totalCount
		{
			get;
			private set;
		}

		public List<MailData> lstMail
		{
			get;
			private set;
		}

		public int lstCount => (lstMail != null) ? lstMail.Count : 0;

		public RecvMailDatas()
		{
		}

		public void Reset()
		{
			totalCount = 0;
			if (lstMail != null)
			{
				lstMail.Clear();
			}
		}

		public void SetTotalCount(int count)
		{
			totalCount = count;
		}

		public void AddData(List<MailData> lstData)
		{
			if (lstData != null && 0 < lstData.Count)
			{
				using (List<MailData>.Enumerator enumerator = lstData.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						MailData current = enumerator.Current;
						AddData(current);
					}
				}
			}
		}

		public void AddData(MailData data)
		{
			if (lstMail == null)
			{
				lstMail = new List<MailData>();
			}
			if (lstMail != null && !IsEqurlsData(data))
			{
				lstMail.Add(data);
			}
		}

		public void RemoveData(int uID)
		{
			// Stops as soon as one match is removed, because changing the list while enumerating
			// it would make the next MoveNext throw.
			using (List<MailData>.Enumerator enumerator = lstMail.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MailData current = enumerator.Current;
					if (uID == current.nMailUID)
					{
						lstMail.Remove(current);
						break;
					}
				}
			}
		}

		public void RemoveData(List<int> removeUIDs)
		{
			if (removeUIDs != null && 0 < removeUIDs.Count)
			{
				using (List<int>.Enumerator enumerator = removeUIDs.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int current = enumerator.Current;
						RemoveData(current);
					}
				}
			}
		}

		/// <summary>
		/// Does a linear scan comparing nMailUID, so it returns false for null data or an empty
		/// list.
		/// </summary>
		private bool IsEqurlsData(MailData data)
		{
			if (data != null)
			{
				if (lstMail != null)
				{
					if (0 < lstCount)
					{
						using (List<MailData>.Enumerator enumerator = lstMail.GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								MailData current = enumerator.Current;
								if (current.nMailUID == data.nMailUID)
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}
	}
}
