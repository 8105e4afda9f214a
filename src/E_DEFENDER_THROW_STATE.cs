/// <summary>
/// Steps of a fielder's throw motion.
/// </summary>
public enum E_DEFENDER_THROW_STATE
{
	ACTION1,
	ACTION2,
	ACTION3,
	ACTION4,
	ACTION5,
	ACTION6,
	ACTION7
}

/// <summary>
/// Returns after a throw.
/// </summary>
public enum E_DEFENDER_THROW_RETURN
{
	RETURN1,
	RETURN2,
	RETURN3,
	RETURN4
}

/// <summary>
/// Steps back to a base after a throw, and their ends.
/// </summary>
public enum E_DEFENDER_THROW_STEP
{
	STEP1,
	STEP2,
	STEP3
}

public enum E_DEFENDER_THROW_STEP_END
{
	END1,
	END2,
	END3
}
