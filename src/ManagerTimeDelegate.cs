/// <summary>
/// Callback signature that takes no arguments and returns a float.
/// </summary>
public delegate float ManagerTimeDelegate();
