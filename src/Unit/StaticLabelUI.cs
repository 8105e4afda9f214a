/*
 * Fills UILabel components with text. StaticLabelUI writes each serialized item's number to its
 * label on Start; StringUIs writes text, given directly or looked up from a number through
 * Manage.Utility.GetString, into a label chosen by index. Apply methods skip null arrays and bad
 * indexes quietly, while SetLabel methods log an error and return false.
 */
using Manage;
using UnityEngine;

namespace Unit
{
	public class StaticLabelUI : UIBase
	{
		[SerializeField] private StaticLabelItem[] labelStatics;

		public void Start()
		{
			Apply();
		}

		public void Apply()
		{
			if(null == labelStatics) return;

			for(int i = 0; i < labelStatics.Length; ++i)
			{
				StaticLabelItem item = labelStatics[i];
				item.Apply();
			}
		}

		/// <summary>
		/// Also stores the new number in the item, so a later Apply() keeps it; a null target or
		/// bad index does nothing.
		/// </summary>
		public static void Apply(StaticLabelUI target, int idx, int No)
		{
			if(null != target)
			{
				if(null != target.labelStatics && idx >= 0 && target.labelStatics.Length > idx)
				{
					target.labelStatics[idx].Apply(No);
				}
			}
		}

		[System.Serializable]
		public class StaticLabelItem
		{
			[SerializeField] private int No;
			[SerializeField] private UILabel labelText;

			public void Apply()
			{
				UIUtil.SetLabel(this.labelText, this.No, null);
			}

			public void Apply(int No)
			{
				this.No = No;
				this.Apply();
			}
		}
	}

	[System.Serializable]
	public class StringUIs
	{
		[SerializeField] private UILabel[] labels;

		public StringUIs(int count)
		{
			labels = new UILabel[count];
		}

		public bool Apply(int index, int numText)
		{
			return Apply(index, Manage.Utility.GetString(numText));
		}

		public bool Apply(int index, string strText)
		{
			 // For three labels only indexes 0 to 2 pass.
			 if(null == labels || labels.Length <= index || index < 0) return false;
			UIUtil.SetLabel(labels[index], strText);
			return true;
		}

		public static bool SetLabel(StringUIs ui, int index, int numText)
		{
			if(null != ui)
			{
				if(ui.Apply(index, numText))
					return true;
			}
			// A null ui also lands here; the lookup is repeated only for the message.
			Debug.LogErrorFormat("Failed StringUI.SetLabel _idx:{0} _numText:{1} _str:{2}", index, numText, Manage.Utility.GetString(numText));
			return false;
		}

		public static bool SetLabel(StringUIs ui, int index, string strText)
		{
			if(null != ui)
			{
				if(ui.Apply(index, strText))
					return true;
			}
			Debug.LogErrorFormat("Failed StringUI.SetLabel _idx:{0} _str:{1}", index, strText);
			return false;
		}

		public bool SetLabel(int index, int numText)
		{
			return SetLabel(this, index, numText);
		}

		public bool SetLabel(int index, string strText)
		{
			return SetLabel(this, index, strText);
		}
		
	}
}
