/*
 * Shows account-withdrawal guidance for the current project: SYVIZO pops a notification box with
 * the withdrawal text, CYVERA opens a stored URL in the browser, and CPBL and NPB do nothing. A
 * separate coroutine downloads a URL and decodes its bytes as UTF-8 text.
 */
using System.Collections;
using UnityEngine;

public class WithdrawalURL
{
    /// <summary>
    /// Page address that Open hands to Application.OpenURL for CYVERA.
    /// </summary>
    public string url { get; set; }
}

public class WithdrawalUI
{
    public static WithdrawalURL withdrawalURL { get; set; }

    public static void Open()
    {
        switch (Config.project)
        {
            case Config.ProjectType.SYVIZO:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetWithdrawalText());
                break;
            case Config.ProjectType.CYVERA:
                // CYVERA opens the page only after withdrawalURL has been assigned; while it is null,
                // Open does nothing.
                if(withdrawalURL != null)
                    Application.OpenURL(withdrawalURL.url);
                break;
            case Config.ProjectType.CPBL:
                break;
            case Config.ProjectType.NPB:
                break;
        }
    }

    public static IEnumerator AsyncLoadJson(string url)
    {
        yield return 0;
        using (var www = new WWW(url))
        {
            while (!www.isDone)
                yield return Random.Range(0, 2);

            // Wraps the downloaded bytes in a stream so the reader can decode them as UTF-8.
            using (var s = new System.IO.MemoryStream(www.bytes))
            using (var sr = new System.IO.StreamReader(s, System.Text.Encoding.UTF8))
            {
                string text = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
            }
        }

        yield break;
    }
}
