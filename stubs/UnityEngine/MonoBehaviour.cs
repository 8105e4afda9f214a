// Stands in for Unity's engine API: MonoBehaviour (the lifecycle messages are found by reflection and
// sent by EngineLoop; coroutines and Invoke timers run in its frame).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Holds the lifecycle flags that EngineLoop reads: Activate sends Awake at most once, and
	/// sends OnEnable only while the component is enabled and active in the hierarchy; Deactivate
	/// sends OnDisable only after an OnEnable; coroutine and Invoke calls hand their work to
	/// EngineLoop, keyed by this component.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_EnableSent;
		internal bool m_Started;

		// The object became active (or this was enabled): Awake once, then OnEnable.
		internal void Activate()
		{
			if (m_Destroyed) return;
			if (!m_Awoken)
			{
				m_Awoken = true;
				EngineLoop.SendMessage(this, "Awake");
			}
			if (m_Enabled && !m_EnableSent && !m_Destroyed && m_GameObject.activeInHierarchy)
			{
				m_EnableSent = true;
				EngineLoop.SendMessage(this, "OnEnable");
			}
		}

		// The object became inactive (its coroutines stop) or this was disabled.
		internal void Deactivate(bool objectDeactivated)
		{
			if (objectDeactivated) EngineLoop.StopCoroutines(this, null, null);
			if (m_EnableSent)
			{
				m_EnableSent = false;
				EngineLoop.SendMessage(this, "OnDisable");
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value != null ? 1 : 2);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return StartCoroutine(m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { if (routine != null) EngineLoop.StopCoroutines(this, routine, null); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopCoroutine(routine); }
		public void StopCoroutine(string methodName) { if (methodName != null) EngineLoop.StopCoroutines(this, null, methodName); }
		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null, null); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvokes(this, methodName); }
		public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
