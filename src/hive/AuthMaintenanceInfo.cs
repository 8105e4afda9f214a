/*
 * Holds the text, button label, follow-up action, URL and remaining time for a problem popup.
 * Filled with defaults or read from a JSON object, and rendered as a comma-separated key:value
 * string.
 */
using System;
using System.Text;
using LitJson;

namespace hive
{
	/// <summary>
	/// Hive 내부에서 문제 발생시 안내할 팝업 정보
	/// </summary>
	public class AuthMaintenanceInfo
	{
		public AuthMaintenanceInfo()
		{
			// Only the action is set; the string fields stay null and remainingTime stays 0.
			action = AuthMaintenanceActionType.DONE;
		}
		public AuthMaintenanceInfo(JSONObject jsonParam)
		{
			// Starts empty, so a null jsonParam leaves it unmatched and the action becomes
			// OPEN_URL.
			string type = string.Empty;
			if (jsonParam != null)
			{
                jsonParam.GetField(ref title, ConvertUtil.DBKEY_TITLE);
				jsonParam.GetField(ref message, ConvertUtil.DBKEY_MESSAGE);
				jsonParam.GetField(ref button, ConvertUtil.DBKEY_BUTTON);
				jsonParam.GetField(ref type, ConvertUtil.DBKEY_ACTION);
				// The url and remaining time are read only when the object has at least one entry.
				if (jsonParam.Count > 0)
				{
                    jsonParam.GetField(ref url, ConvertUtil.DBKEY_URL);
					jsonParam.GetField(ref remainingTime, ConvertUtil.DBKEY_REMAININGTIME);
				}
			}

			// Case-sensitive match; any other value, including empty, selects OPEN_URL.
			if ("exit".Equals(type))
				action = AuthMaintenanceActionType.EXIT;
			else if ("done".Equals(type))
				action = AuthMaintenanceActionType.DONE;
			else
				action = AuthMaintenanceActionType.OPEN_URL;
		}

		public string toString()
		{
			StringBuilder builder = new StringBuilder();
			// Null string fields append nothing, leaving an empty value after the colon.
			builder.Append(ConvertUtil.DBKEY_ACTION); builder.Append(":"); builder.Append(action.ToString()); builder.Append(",");
			builder.Append(ConvertUtil.DBKEY_TITLE); builder.Append(":"); builder.Append(title); builder.Append(",");
			builder.Append(ConvertUtil.DBKEY_MESSAGE); builder.Append(":"); builder.Append(message); builder.Append(",");
			builder.Append(ConvertUtil.DBKEY_BUTTON); builder.Append(":"); builder.Append(button); builder.Append(",");
			builder.Append(ConvertUtil.DBKEY_URL); builder.Append(":"); builder.Append(url); builder.Append(",");
			builder.Append(ConvertUtil.DBKEY_REMAININGTIME); builder.Append(":"); builder.Append(remainingTime);
			return builder.ToString();
		}

		public string title;
		public string message;
		public string button;
		public AuthMaintenanceActionType action;
		public string url;
		public int remainingTime;
	}
}
