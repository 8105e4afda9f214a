/// <summary>
/// Message result IDs: None is 0, Ok is 1 and Cancel is 2, and IModule.AccountAlert takes these
/// values.
/// </summary>
public enum MsgID
{
	None = 0,
	Ok = 1,
	Cancel = 2,
}
