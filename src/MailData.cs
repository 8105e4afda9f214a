/// <summary>
/// One mail in the mailbox and the item it carries.
/// </summary>
public class MailData
{
	public int nMailUID;
	public int nMailType;
	public byte btConditionValue;
	public int btConditionValue2;
	public int nItemUID;
	public int nItemCount;
	public short wRemainHour;
}
