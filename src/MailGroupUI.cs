using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mailbox's mail tab: a row a mail with its item, count and remaining hours, taking one mail
/// or all shown mails, deleting one and asking for the next page. It keeps its own copy of the
/// shown mails, because the scene takes opened mails out of its data before asking this UI which
/// mails they were.
/// </summary>
public class MailGroupUI : UIBase
{
#pragma warning disable 0649
	[SerializeField] private GameObjectPool pool;
	[SerializeField] private UIGrid Grid;
	[SerializeField] private UIScrollView scroll;
	[SerializeField] private UILabel label_Empty;
#pragma warning restore 0649

	private Action<int> sendList;
	private Action<List<MailData>> sendRecv;
	private Action<int> sendDelete;

	private List<MailData> lstShow = new List<MailData>();

	public void Apply(Action<int> _sendList, Action<List<MailData>> _sendRecv, Action<int> _sendDelete)
	{
		this.sendList = _sendList;
		this.sendRecv = _sendRecv;
		this.sendDelete = _sendDelete;
	}

	/// <summary>
	/// Takes the mails now held by the scene as the shown list.
	/// </summary>
	public void Adjust(MailGroupScene.RecvMailDatas data)
	{
		lstShow.Clear();
		if (data != null && data.lstMail != null)
		{
			lstShow.AddRange(data.lstMail);
		}
	}

	public void Refresh(MailGroupScene.RecvMailDatas data)
	{
		pool.Remove(Grid.gameObject);
		for (int i = 0; i < lstShow.Count; i++)
		{
			MailData mail = lstShow[i];
			GameObject row = pool.AddChild(Grid.gameObject);
			row.name = string.Format("Mail_{0}", i);
			UIUtil.SetLabel(row.GetComponent<UILabel>(), string.Format("{0} ({1}h)", Manage.Utility.GetItemName(mail.nItemUID, mail.nItemCount), mail.wRemainHour));
		}
		label_Empty.gameObject.SetActive(lstShow.Count == 0);
		Grid.Reposition();
	}

	/// <summary>
	/// The shown mails of these UIDs leave the list and are handed back to the caller.
	/// </summary>
	public void ReceiveMail(List<int> openMailUIDs, out List<MailData> openMailInfo)
	{
		openMailInfo = new List<MailData>();
		for (int i = lstShow.Count - 1; i >= 0; i--)
		{
			if (openMailUIDs.Contains(lstShow[i].nMailUID))
			{
				openMailInfo.Insert(0, lstShow[i]);
				lstShow.RemoveAt(i);
			}
		}
		Refresh(null);
	}

	public void DeleteMail(int nMailUID)
	{
		lstShow.RemoveAll(x => x.nMailUID == nMailUID);
		Refresh(null);
	}

	/// <summary>
	/// Takes the mail of the row index.
	/// </summary>
	public void OnRecv(int index)
	{
		if (index < 0 || lstShow.Count <= index)
		{
			return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok);
		List<MailData> list = new List<MailData>();
		list.Add(lstShow[index]);
		sendRecv(list);
	}

	/// <summary>
	/// Takes every shown mail; with none shown nothing is sent.
	/// </summary>
	public void OnRecvAll()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (lstShow.Count == 0)
		{
			return;
		}
		sendRecv(new List<MailData>(lstShow));
	}

	public void OnDelete(int index)
	{
		if (index < 0 || lstShow.Count <= index)
		{
			return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok);
		sendDelete(lstShow[index].nMailUID);
	}

	/// <summary>
	/// The scroll reached the end: the next page is asked for when more mails are waiting.
	/// </summary>
	public void OnNextPage()
	{
		sendList(lstShow.Count);
	}
}
