// Stand-in for the virtual-joystick helper Joystick_N, as MatchJoystickUI.cs drives it: a press inside the
// input area starts a drag, reported as the pointer's offset from the stick centre, kept within the stick's
// back area; the release ends it. It reads the engine's mouse (the stand-in for a touch).
using System;
using UnityEngine;

public class Joystick_N
{
	public class Options
	{
		public bool isAvailable = true;
	}

	public class Caches
	{
		public bool isDragStart;
	}

	public class Result
	{
		public Vector2 deltaPosition;
	}

	public Options options = new Options();
	public Caches caches = new Caches();

	public Action<Vector2> onInit;
	public Action<Result> onBegin;
	public Action<Result> onMove;
	public Action<Result> onEnd;

	Rect inputArea;
	Rect backArea;
	Vector2 center;
	Result result = new Result();

	public void Init(Rect inputArea)
	{
		this.inputArea = inputArea;
	}

	public void OnResize(Rect inputArea)
	{
		this.inputArea = inputArea;
	}

	/// <summary>Sets the stick's back area and centre (screen pixels); onInit calls it at each press.</summary>
	public void OnRePotiion(Rect backArea, Vector2 center)
	{
		this.backArea = backArea;
		this.center = center;
	}

	public void OnUpdate()
	{
		if (!options.isAvailable)
			return;

		Vector2 pointer = Input.mousePosition;
		if (!caches.isDragStart)
		{
			if (Input.GetMouseButtonDown(0) && inputArea.Contains(pointer))
			{
				if (onInit != null) onInit(pointer);
				caches.isDragStart = true;
				SetDelta(pointer);
				if (onBegin != null) onBegin(result);
			}
		}
		else if (Input.GetMouseButton(0))
		{
			SetDelta(pointer);
			if (onMove != null) onMove(result);
		}
		else
		{
			caches.isDragStart = false;
			if (onEnd != null) onEnd(result);
		}
	}

	/// <summary>Drops a drag in progress without reporting its end.</summary>
	public void ResetData()
	{
		caches.isDragStart = false;
		result.deltaPosition = Vector2.zero;
	}

	public void Clear()
	{
		ResetData();
		onInit = null;
		onBegin = null;
		onMove = null;
		onEnd = null;
	}

	void SetDelta(Vector2 pointer)
	{
		float halfW = backArea.width * 0.5f;
		float halfH = backArea.height * 0.5f;
		result.deltaPosition = new Vector2(Mathf.Clamp(pointer.x - center.x, -halfW, halfW), Mathf.Clamp(pointer.y - center.y, -halfH, halfH));
	}
}
