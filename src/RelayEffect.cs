/*
 * Contract for a playable effect: OnPlay starts it, OnUpdate advances it, and isComplete and
 * onComplete report that it has finished.
 */
using System;

public interface RelayEffect
{
	bool isComplete { get; }

	int playIndex { get; set; }

	Action<int> onComplete { get; set; }

	void OnPlay();

	void OnUpdate();
}
