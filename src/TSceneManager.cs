using System.Collections.Generic;

/// <summary>
/// A state manager whose states are scenes with a back history. Changing to a root scene clears
/// the history; a back scene is put on top of it when entered (a scene already in it drops what
/// lies above it), so Return can go back to it later. Scenes that are not back scenes are never
/// returned to.
/// </summary>
public class TSceneManager<T> : TStateManager<T>
{
	public interface IScene : IState
	{
		bool isRootScene { get; }
		bool isBackScene { get; }
	}

	private Dictionary<T, IScene>	dicScene	= new Dictionary<T, IScene>();
	private List<T>					lstStack	= new List<T>();
	private int						maxStack	= 8;

	public T						currentScene	{ get { return currentState; } }
	public int						stackCount		{ get { return lstStack.Count; } }

	public TSceneManager() : this(null, 8)
	{
	}

	/// <summary>
	/// The history keeps at most maxStack scenes; the oldest is dropped beyond that.
	/// </summary>
	public TSceneManager(IState global, int maxStack) : base(global)
	{
		this.maxStack = maxStack;
	}

	public new void Initialize()
	{
		Destroy();
	}

	public new void Destroy()
	{
		base.Destroy();
		dicScene.Clear();
		lstStack.Clear();
	}

	public void Add(T type, IScene scene)
	{
		dicScene[type] = scene;
		base.Add(type, scene);
	}

	/// <summary>
	/// False when the scene is not registered, or is already current and force is not set.
	/// </summary>
	public bool Change(T type, bool force = false)
	{
		IScene scene = null;
		if (dicScene.TryGetValue(type, out scene) == false)
		{
			return false;
		}

		if (ChangeState(type, force) == false)
		{
			return false;
		}

		if (scene.isRootScene)
		{
			lstStack.Clear();
		}

		if (scene.isBackScene)
		{
			int index = lstStack.IndexOf(type);
			if (index >= 0)
			{
				lstStack.RemoveRange(index, lstStack.Count - index);
			}
			lstStack.Add(type);
			if (lstStack.Count > maxStack)
			{
				lstStack.RemoveAt(0);
			}
		}
		return true;
	}

	/// <summary>
	/// Takes the current scene off the history and changes to the scene now on top. False when
	/// nothing is left to return to.
	/// </summary>
	public bool Return()
	{
		Pop();
		if (lstStack.Count == 0)
		{
			return false;
		}

		return ChangeState(lstStack[lstStack.Count - 1], true);
	}

	/// <summary>
	/// Drops the current scene from the top of the history without changing scene.
	/// </summary>
	public void Pop()
	{
		if (lstStack.Count > 0 && EqualityComparer<T>.Default.Equals(lstStack[lstStack.Count - 1], currentScene))
		{
			lstStack.RemoveAt(lstStack.Count - 1);
		}
	}
}
