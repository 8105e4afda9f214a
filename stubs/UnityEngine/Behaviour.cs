// Stands in for Unity's engine API: Behaviour (a component that can be enabled and disabled).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || m_Destroyed || (object)m_GameObject == null || m_GameObject.m_IsAsset || !m_GameObject.activeInHierarchy) return;
				if (value) mb.Activate();
				else mb.Deactivate(false);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && (object)m_GameObject != null && !m_GameObject.m_IsAsset && m_GameObject.activeInHierarchy; }
		}
	}
}
