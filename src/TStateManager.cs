using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one state object per key of T and runs the current one: Enter when it becomes current,
/// Execute on each Update, Exit when it is left. Only a key named None means no state; it needs no
/// object and can always be changed to. Without one, every key, the default too, is a real state.
/// </summary>
public class TStateManager<T>
{
	private static readonly bool			hasNone			= typeof(T).IsEnum && Enum.IsDefined(typeof(T), "None");
	private static readonly T				noneState		= FindNone();

	private Dictionary<T, IState>			dicState		= new Dictionary<T, IState>();
	private IState							globalState		= null;

	public T								currentState	{ get; private set; }
	public T								previousState	{ get; private set; }
	public IState							currentObject	{ get; private set; }
	public IState							previousObject	{ get; private set; }

	public TStateManager() : this(null)
	{
	}

	/// <summary>
	/// A global state, when given, is executed on every Update before the current state.
	/// </summary>
	public TStateManager(IState global)
	{
		globalState = global;
		currentState = noneState;
		previousState = noneState;
	}

	private static T FindNone()
	{
		if (hasNone)
		{
			return (T)Enum.Parse(typeof(T), "None");
		}
		return default(T);
	}

	public void Initialize()
	{
		Destroy();
	}

	/// <summary>
	/// Leaves the current state and forgets every registered one.
	/// </summary>
	public void Destroy()
	{
		if (currentObject != null)
		{
			currentObject.Exit();
		}

		dicState.Clear();
		currentObject = null;
		previousObject = null;
		currentState = noneState;
		previousState = noneState;
	}

	public void Add(T state, IState obj)
	{
		dicState[state] = obj;
	}

	public IState Find(T state)
	{
		IState obj = null;
		dicState.TryGetValue(state, out obj);
		return obj;
	}

	/// <summary>
	/// Returns false when the key is not registered, or when it is already current and force is
	/// not set. Otherwise the old state exits, the new one becomes current and enters.
	/// </summary>
	public bool ChangeState(T state, bool force = false)
	{
		if (force == false && currentObject != null && EqualityComparer<T>.Default.Equals(state, currentState))
		{
			return false;
		}

		IState next = null;
		if (hasNone == false || EqualityComparer<T>.Default.Equals(state, noneState) == false)
		{
			if (dicState.TryGetValue(state, out next) == false)
			{
				Debug.LogErrorFormat("[TStateManager] Not registered state : {0}", state);
				return false;
			}
		}

		IState prev = currentObject;
		if (prev != null)
		{
			prev.Exit();
		}

		previousState = currentState;
		previousObject = prev;
		currentState = state;
		currentObject = next;

		if (next != null)
		{
			next.Enter();
		}
		return true;
	}

	public void Update()
	{
		if (globalState != null)
		{
			globalState.Execute();
		}

		if (currentObject != null)
		{
			currentObject.Execute();
		}
	}
}
