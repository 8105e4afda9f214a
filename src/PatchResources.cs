/*
 * Patches asset bundles during the login sequence by comparing a manifest stored on disk with one
 * fetched from the CDN, then downloading only the bundles that are new or changed. Enter starts
 * the PatchStart coroutine, or goes straight to PatchComplete when patch mode is off. PatchStart
 * reads both manifests and builds the need list with GetPatchNeedData. On Android and iOS it asks
 * the user to confirm the size before DownloadStart runs. DownloadStart keeps up to three requests
 * in flight, checks each finished bundle's CRC against the remote manifest, saves the bundle and
 * rewrites the local manifest after each one. The three fields carry this state between steps and
 * are cleared on Exit.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using Manage;
using UnityEngine;
using UnityEngine.Networking;
using Garlania.Service.Patch;
using MilaTix;

public partial class PatchResources : LoginState
{
    /// <summary>
    /// Seconds DownloadStart lets the combined byte count stay unchanged before it stops and
    /// switches to the Error state.
    /// </summary>
    const float TIME_OUT = 5.0f;

    #region Private Variables

    /// <summary>
    /// Manifest read from disk. GetPatchNeedData removes dropped bundles from it, and
    /// WriteResourceData adds or updates entries and writes it back.
    /// </summary>
    private ResourcesData mLocalData;
    /// <summary>
    /// Remote manifest. DownloadStart looks up each finished file by name here for its CRC and
    /// size.
    /// </summary>
    private ResourcesData mCdnData;
    /// <summary>
    /// Kept as a field so DownloadStartOkCancel can start downloading the same list after the
    /// confirmation dialog closes.
    /// </summary>
    private List<ResourcesData.AssetBundleData> mPatchNeedData;

    #endregion

    #region Public Methods

    public PatchResources(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager) {
    }

    public override void Enter()
    {
        base.Enter();

        // Prepared before PatchStart runs, because DownloadStart calls CRC32.GetCRC on every
        // downloaded bundle.
        CRC32.InitCrcTable();

        if (Config.isPatchMode)
        {
            sceneMgr.StartCoroutine(PatchStart());
        }
        else
        {
            ChangeState(LoginSceneSeq.PatchComplete, false);
        }
    }

    public override void Exit()
    {
        mLocalData = null;
        mCdnData = null;

        mPatchNeedData = null;

        base.Exit();
    }

    #endregion

    #region Private Method

    private System.Collections.IEnumerator PatchStart() {
        sceneUI.UpdateStateMsg(Utility.GetString(999033));

        // Waits one frame so the status text set above can be drawn before the synchronous
        // manifest read and fetch that follow.
        yield return 0;

        mLocalData = ReadLocalData();

        mCdnData = DownloadCDNData();
        if (mCdnData != null)
        {
            mPatchNeedData = GetPatchNeedData(mLocalData, mCdnData);
            // Only Android and iOS players check free space and ask for confirmation; other
            // platforms download at once. With an empty list, DownloadStart's loop never runs and
            // it goes directly to PatchComplete.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (mPatchNeedData.Count > 0)
                {
                    //패치 시작하기 전에 다운로드 사이즈 출력
                    long nDownloadBytes = 0;
                    for (int i = 0; i < mPatchNeedData.Count; ++i)
                    {
                        nDownloadBytes += mPatchNeedData[i].bytes;
                    }

                    // If free disk space is below the total size, a dialog opens whose OK
                    // force-quits, and the scene manager's coroutines are stopped.
                    if (PluginUtilityCYVERA._GetFreeDiskSize() < nDownloadBytes)
                    {
                        string strFreeSpace = string.Format(Utility.GetString(999034), GetDataSize(nDownloadBytes));
                        MessageBoxUI.Open(MsgType.OK, new dgMsgInvoke(AppMaster.OnForceQuit), NotiType.Alert,
                            Utility.GetString(900957), strFreeSpace);
                        sceneMgr.StopAllCoroutines();
                        yield break;
                    }

                    string sizeInfo = string.Format(Utility.GetString(999035), GetDataSize(nDownloadBytes));
                    // The coroutine ends after opening this dialog; downloading continues only
                    // through the DownloadStartOkCancel callback.
                    MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(DownloadStartOkCancel), NotiType.Question,
                        Utility.GetString(900958), sizeInfo);
                }
                else
                {
                    yield return DownloadStart(mPatchNeedData);
                }
            }
            else
            {
                yield return DownloadStart(mPatchNeedData);
            }
        }
        else
        {
            // A null remote manifest comes from a request error, missing data or empty JSON.
            ChangeState(LoginSceneSeq.Error, true);
        }
    }

    private ResourcesData DownloadCDNData()
    {
        // Fetches the remote manifest synchronously: the request is sent, the loop spins until
        // isDone, and the bytes are decoded as UTF-8 and parsed. It returns null on error, missing
        // data or empty text. The finally block disposes the request on every path, including a
        // rethrown exception.
        UnityWebRequest www = UnityWebRequest.Get(URL.resourcesJsonURL);
        www.disposeDownloadHandlerOnDispose = true;
        try
        {
            www.Send();

            while (true)
            {
                if (www.isDone)
                {
                    break;
                }
            }

            if (www.isError || www.downloadHandler.data == null)
            {
                return null;
            }

            string resourcesJson;
            using (var stream = new MemoryStream(www.downloadHandler.data))
            using (TextReader reader = new StreamReader(stream, System.Text.Encoding.UTF8))
            {
                resourcesJson = reader.ReadToEnd();

                reader.Dispose();
                reader.Close();
            }

            ResourcesData serverData = null;
            if (!string.IsNullOrEmpty(resourcesJson))
            {
                serverData = new ResourcesData(resourcesJson);
            }

            Debug.LogFormat(DEBUG_DOWNLOAD_CDN_DATA_DONE, serverData != null ? serverData.count : 0);

            return serverData;
        }
        catch (System.Exception ex)
        {
            // error
            throw ex;
        }
        finally
        {
            www.Dispose();
        }
    }

    /// <summary>
    /// With no local manifest, the whole remote list is returned. Otherwise, local bundles absent
    /// from the remote manifest are deleted from disk and from localData. A shared bundle is queued
    /// when its local crc32 is set and differs, or else when crc differs. Remote-only bundles are
    /// appended last. Example: local {a, b} and remote {b with a new crc, c} give: a deleted, list
    /// [b, c].
    /// </summary>
    private List<ResourcesData.AssetBundleData> GetPatchNeedData(ResourcesData localData, ResourcesData cdnData)
    {
        if (localData == null)
        {
            Debug.LogWarning("Local resources data not found.");
            return cdnData.resourcesJson.assetBundleList;
        }

        List<string> lstOld = new List<string>();
        List<ResourcesData.AssetBundleData> lstNeedUpdate = new List<ResourcesData.AssetBundleData>();
        for (int i = 0; i < localData.count; ++i)
        {
            // The indexer looks up by name; null means the remote manifest no longer lists this
            // bundle.
            ResourcesData.AssetBundleData data = cdnData[localData[i].bundleName];
            if (data == null)
            {
                DeleteAssetBundle(localData[i].bundleName);
                lstOld.Add(localData[i].bundleName);
            }
            else 
            {
                if (localData[i].crc32 != null && !localData[i].crc32.Equals(data.crc32))
                {
                    Debug.LogFormat(DEBUG_ASSET_BUNDLE_NEED_UPDATE, data.bundleName);
                    lstNeedUpdate.Add(data);
                }
                else if(!localData[i].crc.Equals(data.crc))
                {
                    Debug.LogFormat(DEBUG_ASSET_CRC_CHANGE, data.bundleName);
                    lstNeedUpdate.Add(data);
                }
            }
        }

        // Removal happens after the loop, because removing inside it would shift the indices that
        // the loop reads through localData[i].
        for (int i = 0; i < lstOld.Count; ++i)
        {
            localData.Remove(lstOld[i]);
        }

        for (int i = 0; i < cdnData.count; ++i)
        {
            ResourcesData.AssetBundleData need;
            // Bundles queued as updates are still in localData, so this only catches names new to
            // the remote manifest, and no bundle is queued twice.
            if (localData.HasBundleName(cdnData[i].bundleName) == false)
            {
                need = cdnData[i];

                Debug.LogWarningFormat(DEBUG_ASSET_ADD, need.bundleName);

                lstNeedUpdate.Add(need);
            }
        }

        Debug.LogWarningFormat(DEBUG_NEED_SIZE, lstNeedUpdate.Count);

        return lstNeedUpdate;
    }

    /// <summary>
    /// Each frame, empty slots take the next bundle in list order. A request error switches to
    /// Error, and a finished request is verified, saved and recorded before its slot is freed.
    /// dataSize sums the manifest sizes of finished bundles, and currentSize adds the in-flight
    /// downloadedBytes. Example: with 1000 bytes total, 400 finished and 150 in flight, progress is
    /// 55%.
    /// </summary>
    private System.Collections.IEnumerator DownloadStart(List<ResourcesData.AssetBundleData> lstPatchNeedData)
    {
        float time = Time.time;
        ulong dataSize = 0;
        int downloadCount = 0;
        int completeCount = 0;
        bool isCancel = false;

        UnityWebRequest[] www = new UnityWebRequest[3];
        float lastTime = Time.time;
        ulong lastSize = 0;

        while (completeCount < lstPatchNeedData.Count)
        {
            ulong currentSize = 0;

            for (int i = 0; i < www.Length; ++i)
            {
                if (www[i] == null && downloadCount < lstPatchNeedData.Count)
                {
                    // The URL joins the resources directory, the bundle's targetDirName and its
                    // bundleName. When serverConfig's patchRootURL is non-empty, a "?v=" query
                    // with a random number from 0 to 99 is appended.
                    www[i] = UnityWebRequest.Get(URL.resourcesDirURL + lstPatchNeedData[downloadCount].targetDirName + "/" + lstPatchNeedData[downloadCount].bundleName + ((!string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL)) ? "?v=" + Mathf.FloorToInt(Random.value * 100) : string.Empty));
                    www[i].disposeDownloadHandlerOnDispose = true;
                    www[i].Send();

                    downloadCount += 1;
                }

                if (www[i] == null)
                {
                    continue;
                }

                if (www[i].isError == true)
                {
                    Debug.LogErrorFormat(DEBUG_ASSET_BUNDLE_DOWNLOAD_FAILED, www[i].url);

                    ChangeState(LoginSceneSeq.Error, true);
                    yield break;
                }

                if (www[i].isDone == true)
                {
                    // The last URL segment gives the file name. Its text before the first '.' is
                    // the key used for the manifest lookup and for the saved file name.
                    string[] pathName = www[i].url.Split('/');
                    string fileName = null;
                    if (pathName.Length > 1)
                    {
                        fileName = pathName[pathName.Length - 1];
                    }

                    string crcFileName = fileName.Split('.')[0];
                    var data = www[i].downloadHandler.data;

                    uint crc = CRC32.GetCRC(data, data.Length);
                    string readCrc = crc.ToString();
                    // The CRC of the received bytes, as a decimal string, must equal the remote
                    // crc32 whenever that entry sets one; otherwise the patch goes to Error.
                    if (mCdnData[crcFileName].crc32 != null && !readCrc.Equals(mCdnData[crcFileName].crc32))
                    {
                        ChangeState(LoginSceneSeq.Error, true);
                        yield break;
                    }

                    ResourcesData.AssetBundleData bundleData = mCdnData[crcFileName];

                    SaveAssetBundle(www[i].downloadHandler.data, crcFileName);

                    // Progress counts the manifest's byte size for finished bundles, not the
                    // received length.
                    dataSize += (ulong)bundleData.bytes;

                    // The local manifest file is rewritten after every saved bundle, so it lists
                    // each bundle stored so far.
                    WriteResourceData(bundleData);

                    www[i].Dispose();

                    www[i] = null;

                    completeCount += 1;
                }
                else
                {
                    currentSize += www[i].downloadedBytes;
                }
            }

            currentSize += dataSize;
            sceneUI.UpdatePatch(((float)currentSize / GetTotlaDownloadBytes(lstPatchNeedData)) * 100.0f);

            // lastTime resets whenever the combined count changes. If the same value persists
            // longer than TIME_OUT seconds, the loop ends with isCancel set.
            if (lastSize == currentSize)
            {
                if (Time.time - lastTime > TIME_OUT)
                {
                    isCancel = true;

                    break;
                }
            }
            else
            {
                lastSize = currentSize;
                lastTime = Time.time;
            }

            yield return 0;
        }

        Debug.LogFormat(DEBUG_ASSET_BUNDLE_DOWNLOAD_ALL, (Time.time - time).ToString());

        // Slots are still occupied here only after the timeout break, since each completed
        // download nulls its slot.
        for (int i = 0; i < www.Length; ++i)
        {
            if (www[i] != null)
            {
                www[i].Abort();
                www[i].Dispose();
            }
        }

        if (isCancel == true)
        {
            ChangeState(LoginSceneSeq.Error, true);
        }
        else
        {
            ChangeState(LoginSceneSeq.PatchComplete, false);
        }
    }


    #endregion

    #region View

    /// <summary>
    /// Returns null when the data directory is missing (it is created first), when the manifest
    /// file is missing, or when the file is empty. Otherwise it returns the parsed manifest.
    /// </summary>
    public static ResourcesData ReadLocalData() {
        ResourcesData localData = null;

        if (!Directory.Exists(Config.dataPath))
        {
            Directory.CreateDirectory(Config.dataPath);
            return null;
        }

        if (!File.Exists(PatchDir.resourcesJsonPath))
        {
            return localData;
        }

        try
        {
            using (FileStream fs = new FileStream(PatchDir.resourcesJsonPath, FileMode.Open)) { 
                using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8)) {
                    string resourcesJson = sr.ReadToEnd();

                    sr.Dispose();
                    sr.Close();

                    fs.Dispose();
                    fs.Close();

                    if (!string.IsNullOrEmpty(resourcesJson))
                    {
                        localData = new ResourcesData(resourcesJson);
                    }

                    Debug.LogFormat(DEBUG_LOCAL_DATA_READ_DONE, localData != null ? localData.count : 0);
                }
            }
        }
        catch (System.Exception ex)
        {
            throw ex;
        }

        return localData;
    }

    /// <summary>
    /// Copies only crc and crc32 into an existing entry, or adds the whole entry, then overwrites
    /// the manifest file with the full manifest serialized by LitJson. A manifest is created here
    /// when none existed, so a first install produces the file.
    /// </summary>
    private void WriteResourceData(ResourcesData.AssetBundleData data)
    {
        if (mLocalData == null)
        {
            mLocalData = new ResourcesData();
        }

        if (mLocalData[data.bundleName] != null)
        {
            mLocalData[data.bundleName].crc = data.crc;
            mLocalData[data.bundleName].crc32 = data.crc32;
        }
        else
        {
            mLocalData.Add(data);
        }

        FileInfo fInfo = new FileInfo(PatchDir.resourcesJsonPath);
        using (StreamWriter sw = fInfo.CreateText())
        {
            string resourcesJson = JsonMapper.ToJson(mLocalData.resourcesJson);

            sw.Write(resourcesJson);

            sw.Dispose();
            sw.Close();
        }
    }

    private void SaveAssetBundle(byte[] byteData, string fileName)
    {
        Debug.LogFormat(DEBUG_SAVE_ASSET_BUNDLE, fileName);

        // Bundles are stored under assetBundleDir/Resources. FileMode.Create below overwrites any
        // older copy with the same name.
        if (!Directory.Exists(PatchDir.assetBundleDir + "/Resources"))
        {
            Directory.CreateDirectory(PatchDir.assetBundleDir + "/Resources");
        }

        using (FileStream fs = new FileStream(PatchDir.assetBundleDir + "/Resources/" + fileName, FileMode.Create))
        {
            fs.Seek(0, SeekOrigin.Begin);
            fs.Write(byteData, 0, byteData.Length);

            fs.Flush();
            fs.Dispose();
            fs.Close();
        }
    }

    private void DeleteAssetBundle(string bundleName)
    {
        Debug.LogWarningFormat(DEBUG_DELETE_ASSET_BUNDLE, bundleName);

        string path = System.IO.Path.Combine(PatchDir.assetBundleDir, bundleName);

        // A missing file is ignored.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    private void DownloadStartOkCancel(MsgID id)
    {
        // OK starts DownloadStart with the stored need list; any other answer force-quits the app.
        switch (id)
        {
            case MsgID.Ok:
                sceneMgr.StartCoroutine(DownloadStart(mPatchNeedData));
            break;

            default:
                AppMaster.ForceQuit();
            break;
        }
    }

    private void CountinueOk(MsgID id)
    {
        // Restarts the whole patch flow from the manifest read, whatever button was pressed.
        sceneMgr.StartCoroutine(PatchStart());
    }

    /// <summary>
    /// Sums the bundle sizes as an int and returns 0 for a null list. DownloadStart uses it as the
    /// progress denominator every frame.
    /// </summary>
    private int GetTotlaDownloadBytes(List<ResourcesData.AssetBundleData> lstPatchNeedData)
    {
        if (lstPatchNeedData != null)
        {
            int nDownloadBytes = 0;
            for (int i = 0; i < lstPatchNeedData.Count; ++i)
            {
                nDownloadBytes += lstPatchNeedData[i].bytes;
            }

            return nDownloadBytes;
        }

        return 0;
    }

    /// <summary>
    /// Divides by 1024 while the value exceeds 1000, counting the steps. One to three steps pick
    /// the KB, MB or GB format. Zero steps, or more than three, fall back to the raw byte count.
    /// Example: 1,500,000 becomes 1464.8, then 1.43 with index 2, which gives MB.
    /// </summary>
    private string GetDataSize(long dataSizeByBytes)
    {
        int index = 0;
        double dataSize = dataSizeByBytes;
        while (dataSize > 1000.0)
        {
            dataSize /= 1024.0;
            index += 1;
        }

        switch (index)
        {
            case 1:
                return string.Format(TEXT_FORMAT_KB, dataSize.ToString(TEXT_KB));
            case 2:
                return string.Format(TEXT_FORMAT_MB, dataSize.ToString(TEXT_MB));
            case 3:
                return string.Format(TEXT_FORMAT_GB, dataSize.ToString(TEXT_GB));
        }

        return string.Format(TEXT_FORMAT_BYTES, dataSizeByBytes);
    }

    #endregion

}
