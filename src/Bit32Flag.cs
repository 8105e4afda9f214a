using System;

/// <summary>
/// Up to 32 on/off flags in one value, addressed by bit number.
/// </summary>
[Serializable]
public struct Bit32Flag
{
	public uint value;

	public Bit32Flag(uint value)
	{
		this.value = value;
	}

	public Bit32Flag(int value)
	{
		this.value = (uint)value;
	}

	/// <summary>
	/// Empty flags for the members of an enum up to count (at most 32).
	/// </summary>
	public Bit32Flag(Enum count)
	{
		if (32 < Convert.ToInt32(count))
			throw new ArgumentOutOfRangeException("count");
		value = 0;
	}

	public bool isActive
	{
		get { return value != 0; }
	}

	public bool this[int bit]
	{
		get { return IsActive(bit); }
	}

	public void Active(int bit)
	{
		value |= Mask(bit);
	}

	public void Active(Enum bit)
	{
		Active(Convert.ToInt32(bit));
	}

	public void Remove(int bit)
	{
		value &= ~Mask(bit);
	}

	public bool IsActive(int bit)
	{
		return (value & Mask(bit)) != 0;
	}

	public void Clear()
	{
		value = 0;
	}

	static uint Mask(int bit)
	{
		if (bit < 0 || 32 <= bit)
			throw new ArgumentOutOfRangeException("bit");
		return 1u << bit;
	}
}
