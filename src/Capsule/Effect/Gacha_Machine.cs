using UnityEngine;

namespace Capsule.Effect
{
	/// <summary>
	/// The capsule machine: idles until a draw starts it turning.
	/// </summary>
	public class Gacha_Machine : Garlania.Object.AnimationObject
	{
		public Gacha_Machine(GameObject root) : base(root, false)
		{
		}

		public void PlayGachaStart()
		{
			Play("Gacha_Start");
			AppSound.PlayUISound(UIEffectSound.Capsule_Result);
		}

		public void PlayIdle()
		{
			Play("Gacha_Idle", true);
		}

		public void StopSound()
		{
			AppSound.StopUISound(UIEffectSound.Capsule_Result);
		}
	}
}
