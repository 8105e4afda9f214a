/*
 * Appends match records as text lines to one file per team and record type, in a default directory
 * unless a path is given. Output forwards to the singleton instance, which builds the path, writes
 * a field-name header when the file is first created, and then appends one data line per call.
 */
using System.IO;
using System.Text;

public class MatchLogger : Singleton<MatchLogger> 
{
    private string defFilePath
    {
        get
        {
            return Constants.FGS_MATCH_LOG_Dir;
        }
    }

    /// <summary>
    /// Get Full Path
    /// </summary>
    private string GetFullPath(string filePath, string fileName)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            filePath = defFilePath;
        }

        // The directory is created on demand so the file written below has a folder to go into.
        var PathInfo = new DirectoryInfo(filePath);
        if (PathInfo.Exists == false)
        {
            PathInfo.Create();
        }

        string tName = Singleton<UserBase>.Inst.TeamName;
        if (string.IsNullOrEmpty(tName))
        {
            // A missing team name falls back to a fixed placeholder, so those records still share
            // a single file.
            tName = Constants.FGS_LOG_No_Name;
        }

        var fullPath = string.Format(Constants.FGS_LOG_Format, filePath, tName, fileName);

        return fullPath;
    }

    /// <summary>
    /// Output Match Log Data.
    /// </summary>
    private bool OutputFile(IMatchLogData data, string filePath = null)
    {
        if (data == null)
            return false;

        var log = new FileInfo(GetFullPath(filePath, data.GetFileNameString()));
        // The header is written only for a new file, so each file has one header line followed by
        // one line per record.
        if (log.Exists == false)
        {
            var str = log.CreateText();
            var stream = str.BaseStream;
            var encoding = Encoding.UTF8;
            using (var writer = new StreamWriter(stream, encoding))
            {
                writer.WriteLine(data.GetFieldNameString());
            }
        }

        using (var sw = log.AppendText())
        {
            sw.WriteLine(data.GetMatchDataString());
        }

        return true;
    }

    /// <summary>
    /// Output MatchLog File.
    /// </summary>
    public static void Output(IMatchLogData data, string filePath = null)
    {
        // The success flag is discarded, and null data writes nothing.
        Singleton<MatchLogger>.Inst.OutputFile(data, filePath);
    }
}
