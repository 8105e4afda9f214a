// Stands in for Unity's engine API: Animator and its controller, state info and state machine
// behaviours. Nothing animates here: controllers are placeholders with no states or clips.
using System.Collections.Generic;
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// With no animation the root stays where the object is.
		public Vector3 rootPosition { get { return transform == null ? Vector3.zero : transform.position; } }
		public Quaternion rootRotation { get { return transform == null ? Quaternion.identity : transform.rotation; } }

		public static int StringToHash(string name)
		{
			// CRC-32 of the UTF-8 bytes, as a signed int.
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return unchecked((int)~crc);
		}

		// The controllers here hold no states, so there is nothing to enter.
		public void Play(string stateName, int layer) { }

		// Behaviours live on the controller's states; the controllers here carry none.
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }

		public void Rebind() { }
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight) { }
	}

	public struct AnimatorStateInfo
	{
		int m_FullPath;
		float m_NormalizedTime;

		public AnimatorStateInfo(int fullPathHash, float normalizedTime) { m_FullPath = fullPathHash; m_NormalizedTime = normalizedTime; }

		public int fullPathHash { get { return m_FullPath; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return 0f; } }
	}

	public class RuntimeAnimatorController : Object
	{
		public virtual AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public override AnimationClip[] animationClips
		{
			get { return runtimeAnimatorController == null ? new AnimationClip[0] : runtimeAnimatorController.animationClips; }
		}

		public AnimationClip this[string name]
		{
			get { AnimationClip c; return name != null && m_Overrides.TryGetValue(name, out c) ? c : null; }
			set { if (name != null) m_Overrides[name] = value; }
		}
	}

	// A ScriptableObject in Unity; the controller calls these as its states change.
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
	}
}
