/*
 * Holds two push-consent flags, one for general notices and one for night-time notices, and
 * converts them to and from a JSONObject using the same keys; it also builds a text dump of them.
 */
using UnityEngine;
using System;
using System.Text;


namespace hive
{
	public class RemotePush
	{
    public bool isAgreeNotice;		// 푸시 수신 여부
    public bool isAgreeNight;			// 야간 푸시 수신 여부

    public RemotePush (){}

    public RemotePush(bool isAgreeNotice,bool isAgreeNight)
    {
      this.isAgreeNotice = isAgreeNotice;
      this.isAgreeNight = isAgreeNight;
    }


    public RemotePush(JSONObject resJsonParam)
    {
      // A null or empty JSON object returns here and leaves both flags at their default of false.
      if(resJsonParam == null || resJsonParam.Count <= 0) return;

      resJsonParam.GetField(ref this.isAgreeNotice	, "isAgreeNotice");
      resJsonParam.GetField(ref this.isAgreeNight	, "isAgreeNight");
    }



		public string toString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("\n----------------------------\n");
      sb.Append("isAgreeNotice:" + this.isAgreeNotice + "\n");
      sb.Append("isAgreeNight:" + this.isAgreeNight + "\n");
      sb.Append("----------------------------\n");
      return sb.ToString();
		}


		/// <summary>
		/// Writes the same keys the JSON constructor reads, so its output can be passed back to
		/// that constructor.
		/// </summary>
		public  JSONObject TOJSON()
    {
			JSONObject obj = new JSONObject ();
			obj.AddField ("isAgreeNotice", this.isAgreeNotice);
			obj.AddField ("isAgreeNight", this.isAgreeNight);
			return obj;
		}
	}
}
