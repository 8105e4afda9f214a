/*
 * Per-frame component that sends the Escape or back key to AppMaster.OnBack on Android and in the
 * Windows editor, then updates AppData.
 */
using UnityEngine;

public class g_AppManager : MonoBehaviour
{
    float backTime = 0.0f;

	// Update is called once per frame
	public void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // Unscaled time keeps the half-second debounce working even when Time.timeScale is
                // zero.
                if (Time.unscaledTime > backTime + 0.5f) {
                    backTime = Time.unscaledTime;
                    AppMaster.OnBack();
                }
            }
        }

        AppData.Update();
    }
}
