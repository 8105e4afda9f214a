/*
 * Writes byte arrays and text to local files and deletes files, reporting through Unity's Debug
 * log. Each method validates its arguments first; on a bad argument it logs and returns without
 * touching the disk. Any exception raised by the file operations is logged by its message and then
 * rethrown, so callers still see the failure.
 */
using System;
using System.IO;
using UnityEngine;

namespace Garlania.Helper
{
    public class StreamHelper
    {
        /// <summary>
        /// Local storage에 파일저장.   
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="pathToSave">TargetDirectory + FileName</param>
        public static void SaveToLocal(byte[] bytes, string pathToSave)
        {
            try
            {
                // The null check must stay ahead of the Length check. An empty array then returns
                // without a log and leaves any existing file at the path untouched.
                if(null == bytes)
                {
                    Debug.LogError("bytes are null!");
                    return;
                }

                if (0 == bytes.Length)
                {
                    return;
                }

                // This is checked after the byte checks, so an empty array with an empty path
                // returns quietly rather than logging this error.
                if (true == string.IsNullOrEmpty(pathToSave))
                {
                    Debug.LogError("file name is empty");
                    return;
                }

                // FileMode.Create truncates an existing file to zero length, so a shorter new
                // payload leaves none of the old bytes behind.
                using (var writerStream = new FileStream(pathToSave, FileMode.Create)) // FileMode.Create  overwrite 처리를 위해 수정함.
                {
                    writerStream.Seek(0, SeekOrigin.Begin);

                    while (true)
                    {
                        writerStream.Write(bytes, 0, bytes.Length);
                        writerStream.Flush();
                        break;
                    }
                    writerStream.Dispose();
                    writerStream.Close();
                }
                Debug.LogFormat("Saved=>{0}", pathToSave);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                throw e;
            }
        }

        public static void DeleteFromLocal(string pathToDelete)
        {
            try
            {
                if (true == string.IsNullOrEmpty(pathToDelete))
                {
                    Debug.LogError("Parameter validation error");
                    return;
                }
                // A missing file is logged but does not throw, so callers cannot tell it apart
                // from a successful delete.
                if (true == File.Exists(pathToDelete))
                {
                    File.Delete(pathToDelete);
                    Debug.LogFormat("Deleted=>{0}", pathToDelete);
                }
                else
                {
                    Debug.LogError("file does not exist!");
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                throw e;
            }
        }

        public static void WriteText(string text, string filePath)
        {
            try
            {
                if (true == string.IsNullOrEmpty(filePath))
                {
                    Debug.LogError("Parameter validation error");
                    return;
                }

                // CreateText creates the file or overwrites an existing one, and writes UTF-8
                // text.
                var fileInfo = new System.IO.FileInfo(filePath);
                using (var streamWriter = fileInfo.CreateText())
                {
                    streamWriter.Write(text);
                    streamWriter.Dispose();
                    streamWriter.Close();
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e.Message);
                throw;
            }
        }
    }
}
