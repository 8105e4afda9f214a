/*
 * Plain data models for social profiles, messages and badges, moving between JSONObject and C#
 * fields. ProfileHive and SocialBadge fill their fields from a response JSONObject in their
 * constructors, while MessageContent goes the other way and builds a JSONObject from its fields in
 * toJson. The toString methods give readable text for logging. The MessageContent and SocialBadge
 * versions reuse toJson, so their text uses the same keys as the JSON. The parameterless
 * constructors leave every field at its default.
 */
using System.Text;
using LitJson;
using UnityEngine;

namespace hive
{
		public class ProfileHive
		{
			public string vid;
			public string uid;
			public string identifier;
			public string userName;
			public string facebookId;
			public string googleplusId;
			public string profileImageUrl;
			public string country;
			public string comment;
			public bool cached;
			public bool testAccount;
			public string email;
			public string birthday;
			public string gender;
			public bool gameFriend;
			public string assnet;
			public HiveRelationRoute relationRoute;
			
			public ProfileHive(){}
			
			/// <summary>
			/// Each GetField call writes by ref into the field whose JSON key has the same name. A
			/// null or empty object skips every read, so the strings stay null and the bools stay
			/// false.
			/// </summary>
			public ProfileHive(JSONObject resJsonParam){
				
				if(resJsonParam != null && resJsonParam.Count > 0)
				{
					resJsonParam.GetField(ref vid, "vid");		
					resJsonParam.GetField(ref uid, "uid");
					resJsonParam.GetField(ref identifier, "identifier");
					resJsonParam.GetField(ref userName, "userName");
					resJsonParam.GetField(ref facebookId, "facebookId");
					resJsonParam.GetField(ref googleplusId, "googleplusId");
					resJsonParam.GetField(ref profileImageUrl, "profileImageUrl");
					resJsonParam.GetField(ref country, "country");
					resJsonParam.GetField(ref comment, "comment");
					resJsonParam.GetField(ref cached, "cached");
					resJsonParam.GetField(ref testAccount, "testAccount");
					resJsonParam.GetField(ref email, "email");
					resJsonParam.GetField(ref birthday, "birthday");
					resJsonParam.GetField(ref gender, "gender");
					resJsonParam.GetField(ref gameFriend, "gameFriend");
					resJsonParam.GetField(ref assnet, "assnet");
				}
			}
			
			/// <summary>
			/// Builds a brace-wrapped list of "name : value" pairs, each followed by ", ". A null
			/// string concatenates as empty text, so a null vid shows as "vid : ".
			/// </summary>
			public string toString()
			{
				StringBuilder sb=new StringBuilder();
				
				sb.Append("{")
					.Append("vid : "+vid).Append(", ")
						.Append("uid : "+uid).Append(", ")
							.Append("identifier : "+identifier).Append(", ")
								.Append("userName : "+userName).Append(", ")
									.Append("facebookId : "+facebookId).Append(", ")
										.Append("googleplusId : "+googleplusId).Append(", ")
											.Append("profileImageUrl : "+profileImageUrl).Append(", ")
												.Append("country :"+country).Append(", ")
													.Append("comment :"+comment).Append(", ")
														.Append("cached :"+cached).Append(", ")
															.Append("testAccount :"+testAccount).Append(", ")
																.Append("email :"+email).Append(", ")
																	.Append("birthday :"+birthday).Append(", ")
																		.Append("gender : "+gender).Append(", ")
																			.Append("gameFriend :"+gameFriend).Append(", ")
																				.Append("assnet :"+assnet).Append(", ")
																	.Append("}");
				
				return sb.ToString();

			}
		}
	
		public class MessageContent
		{
			
			public string vid;
			public string uid;
			public string message;
			public string imageUrl;
			public string thumbnailUrl;
			public bool usePush;
			
			public MessageContent(){}
			
			public MessageContent(string vid, string uid, string message, string imageUrl, string thumbnailUrl, bool usePush){
				this.vid = vid;
				this.uid = uid;
				this.message = message;
				this.imageUrl = imageUrl;
				this.thumbnailUrl = thumbnailUrl;
				this.usePush = usePush;
			}
			
			/// <summary>
			/// Adds all six fields in a fixed order, each under a key equal to its field name.
			/// usePush goes in as a bool rather than as text.
			/// </summary>
			public JSONObject toJson()
			{
				JSONObject jsonObject = new JSONObject();
				jsonObject.AddField("vid", vid);
				jsonObject.AddField("uid", uid);
				jsonObject.AddField("message", message);
				jsonObject.AddField("imageUrl", imageUrl);
				jsonObject.AddField("thumbnailUrl", thumbnailUrl);
				jsonObject.AddField("usePush", usePush);
				
				return jsonObject;
			}
			
			/// <summary>
			/// Returns toJson's text inside one more pair of braces, so the output starts with two
			/// opening braces.
			/// </summary>
			public string toString()
			{
				StringBuilder sb=new StringBuilder();
				
				sb.Append("{");
				sb.Append(toJson().ToString());
				sb.Append("}");
				return sb.ToString();
				
			}
		}
		
		public class SocialBadge
		{
			public int messageCount;
			
			public SocialBadge(){}
			
			/// <summary>
			/// Only messageCount is read. A null or empty object leaves it at 0.
			/// </summary>
			public SocialBadge(JSONObject resJsonParam){
				if(resJsonParam != null && resJsonParam.Count > 0)
				{
					resJsonParam.GetField(ref messageCount, "messageCount");

				}
			}
			
			/// <summary>
			/// Produces an object with the single key messageCount, the same key the constructor
			/// reads, so a badge can be rebuilt from this JSON.
			/// </summary>
			public JSONObject toJson()
			{
				JSONObject jsonObject = new JSONObject();
				jsonObject.AddField("messageCount", messageCount);
	
				
				return jsonObject;
			}
			
			/// <summary>
			/// Uses the same wrapping as MessageContent.toString. A count of 3 gives the JSON text
			/// holding messageCount 3 inside an extra pair of braces.
			/// </summary>
			public string toString()
			{
				StringBuilder sb=new StringBuilder();
				
				sb.Append("{");
				sb.Append(toJson().ToString());
				sb.Append("}");
				return sb.ToString();
				
			}
		}
}
