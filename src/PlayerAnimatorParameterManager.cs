using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the animator parameters of one player (bools, ints, floats and triggers by name), so the
/// match code can set and read them whatever the animator itself keeps. Bools may be given as
/// 0/1 as the state machines write them.
/// </summary>
public class PlayerAnimatorParameterManager
{
	private Animator m_Animator;
	private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
	private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
	private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
	/// <summary> Triggers that are set and not yet consumed, with the layer they were set for. </summary>
	private Dictionary<string, int> m_Triggers = new Dictionary<string, int>();

	public PlayerAnimatorParameterManager(Animator animator)
	{
		m_Animator = animator;
	}

	public void SetParameterBOOL(string name, bool value)
	{
		m_Bools[name] = value;
	}

	public void SetParameterBOOL(string name, int value)
	{
		SetParameterBOOL(name, value != 0);
	}

	public bool GetParameterBOOL(string name)
	{
		bool value;
		return m_Bools.TryGetValue(name, out value) && value;
	}

	public void SetParameterINT(string name, int value)
	{
		m_Ints[name] = value;
	}

	public int GetParameterINT(string name)
	{
		int value;
		return m_Ints.TryGetValue(name, out value) ? value : 0;
	}

	public void SetParameterFLOAT(string name, float value)
	{
		m_Floats[name] = value;
	}

	/// <summary>
	/// Sets a trigger. With bResetAll every other pending trigger is dropped first, so only this
	/// one fires; layer is the animator layer it is meant for.
	/// </summary>
	public void SetParameterTRIGGER(string name, bool bResetAll = false, int layer = 0)
	{
		if (bResetAll)
		{
			m_Triggers.Clear();
		}
		m_Triggers[name] = layer;
	}

	public void ResetParameterTRIGGER(string name)
	{
		m_Triggers.Remove(name);
	}

	/// <summary> Clears every defender trigger, so no earlier one fires after a reset. </summary>
	public void DefenderResetAllTRIGGER()
	{
		for (E_DEF_ANIMATOR_TRIGGER t = E_DEF_ANIMATOR_TRIGGER.Wait; t < E_DEF_ANIMATOR_TRIGGER.Max; t++)
		{
			m_Triggers.Remove(t.ToString());
		}
	}
}
