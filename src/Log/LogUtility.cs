/*
 * Collects integer values under string keys and renders them as compact strings. Single values go
 * into one dictionary and are joined with commas; value pairs go into another and are written as
 * a:b separated by semicolons. The format passed to ToString decides which dictionary is read, so
 * a key filled by one Add overload is visible only through the matching format. LogUtility
 * separately checks whether an item ID belongs to one of three currency categories.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Manage;

namespace Log
{
	public class LogStringUtility
	{
		// 아이템 ID : 숫자
		Dictionary<string, List<int>> dicData = new Dictionary<string, List<int>>();
		
		// 스테이지 ID, 에피소드 : 숫자
		Dictionary<string, List<KeyValuePair<int, int>>> dicData2 = new Dictionary<string, List<KeyValuePair<int, int>>>();
		
		/// <summary>
		/// The list is created on the first use of a key, so repeated calls with that key append
		/// values in insertion order. These values are read back only by the Comma format.
		/// </summary>
		public void Add(string key, int data)
		{
			if (!dicData.ContainsKey(key))
				dicData.Add(key, new List<int>());

			dicData[key].Add(data);
		}
		
		/// <summary>
		/// Pairs are kept in a separate dictionary that only the Hyphen format reads, so a key
		/// added here is invisible to ToString with Comma.
		/// </summary>
		public void Add(string key, int val_1, int val_2)
		{
			if (!dicData2.ContainsKey (key))
				dicData2.Add(key, new List<KeyValuePair<int, int>>());
			
			dicData2[key].Add(new KeyValuePair<int, int>(val_1, val_2));
		}
		
		/// <summary>
		/// Clear the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		public void Clear(string key = null)
		{
			// A null or empty key clears both dictionaries entirely, removing their keys. A named
			// key only empties its list and keeps the key. If that key exists in both
			// dictionaries, only dicData's list is emptied.
			if (string.IsNullOrEmpty (key))
			{
				dicData.Clear();
				
				dicData2.Clear();
				
				return;
			}
			
			else
			{
				if (dicData.ContainsKey(key))
					dicData[key].Clear();
				
				else if (dicData2.ContainsKey(key))
					dicData2[key].Clear();
			}
		}

		public enum StringFormat
		{
			Comma,
			Hyphen
		}

		public string ToString(string key, StringFormat format = StringFormat.Comma)
		{
			switch (format)
			{
				case StringFormat.Comma:
					return ToStringComma (key);
					
				case StringFormat.Hyphen:
					return ToStringHyphen (key);
			}

			// Reached only for a StringFormat value outside the two named members.
			return null;
		}

		/// <summary>
		/// 콤마로 구분됨
		/// </summary>
		/// <param name="key">Key.</param>
		private string ToStringComma (string key)
		{
			StringBuilder sb = new StringBuilder ();
			
			sb.Length = 0;
			
			if (dicData == null || !dicData.ContainsKey (key))
			{
				// A missing key returns the literal string "null". An existing key whose list is
				// empty gives the same result, for example after Clear(key).
				return (sb.Length > 0) ? sb.ToString () : "null";
			}

			foreach (int val in dicData[key])
			{
				if (sb.Length != 0)
					sb.Append (",");
				
				// Example: Add("a", 3) then Add("a", 5) gives "3,5".
				sb.Append (val);				
			}

			return (sb.Length > 0) ? sb.ToString () : "null";
		}

		/// <summary>
		/// 하이픈으로 구분됨
		/// </summary>
		/// <param name="key">Key.</param>
		private string ToStringHyphen (string key)
		{
			StringBuilder sb = new StringBuilder ();

			sb.Length = 0;
	
			if (dicData2 == null || !dicData2.ContainsKey (key))
			{
				return (sb.Length > 0) ? sb.ToString () : "null";
			}

			foreach (KeyValuePair<int, int> val in dicData2[key])
			{
				if (sb.Length != 0)
					sb.Append (";");

				// Example: Add("s", 10, 2) then Add("s", 11, 1) gives "10:2;11:1".
				sb.Append (val.Key).Append (":").Append (val.Value);
			}
					
			return (sb.Length > 0) ? sb.ToString () : "null";
		
		}
	}
	
	
	public class LogUtility
	{
		/// <summary>
		/// Determines whether is money the specified itemID.
		/// </summary>
		/// <returns><c>true</c> if is money the specified itemID; otherwise, <c>false</c>.</returns>
		/// <param name="itemID">Item I.</param>
		public static bool IsMoney(int itemID)
		{
			// Looks up the item rows for the three categories on every call. It returns true when
			// itemID matches the uID of any of them.
			ItemTBLData gameMoney = Utility.GetItemDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
			
			ItemTBLData cash = Utility.GetItemDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
			
			ItemTBLData mileage = Utility.GetItemDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
			
			if (gameMoney.uID == itemID || cash.uID == itemID || mileage.uID == itemID)
				return true;
			
			return false;
		}
	}	
}
