/*
 * Shows the last five log messages on a UILabel and times network commands by name. For each
 * command, LogBegin must come first, since it creates the record. RecvEnd, SetServerUseTime and
 * LoadUIEnd then fill it in, and HandleEnd stamps the end time and logs a summary line. Calls for
 * a command that had no LogBegin are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Monitor : MonoBehaviour
{
    public class LogInfo
    {
        public long beginTime;
        public long rectTime;
        public long serverUseTime;
        public long loadUITime;
        public long handleEndTime;
    }

    /// <summary>
    /// Set in Awake; while it is null, Log drops messages entirely.
    /// </summary>
    static Monitor g_instance = null;
    static Queue<string> logList = new Queue<string>(5);

    static Dictionary<string, LogInfo> infoMap = new Dictionary<string, LogInfo>();

    void Awake()
    {
        g_instance = this;
    }
    public void SetShow(string msg)
    {
        transform.GetComponent<UILabel>().text = msg;
    }

    static public void Log(string msg)
    {
        if (g_instance != null)
        {
            // Trims the queue to four before adding, so it never holds more than five lines.
            while (logList.Count > 4)
            {
                logList.Dequeue();
            }

            logList.Enqueue(msg);

            string logStr = string.Empty;
            foreach (string log in logList)
            {
                logStr = logStr + log + "\n";
            }
            g_instance.SetShow(logStr);
        }
    }

    static long GetCurrentTime()
    {
        // File time counts 100-nanosecond ticks, which is why LogInfoToString divides differences
        // by ten million to get seconds.
        return System.DateTime.Now.ToFileTime();
    }

    static public void LogBegin(string cmd)
    {
        // A repeated LogBegin for the same command replaces the earlier record.
        infoMap[cmd] = new LogInfo();
        infoMap[cmd].beginTime = GetCurrentTime();
    }
    static public void RecvEnd(string cmd)
    {
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].rectTime = GetCurrentTime();
        }
    }
    static public void SetServerUseTime(string cmd, long useTime)
    {
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].serverUseTime = useTime;
        }
    }

    static public void LoadUIEnd(string cmd)
    {
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].loadUITime = GetCurrentTime();
        }
    }

    static public void HandleEnd(string cmd)
    {
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].handleEndTime = GetCurrentTime();
            Log(LogInfoToString(infoMap[cmd]));
        }
    }

    static string LogInfoToString(LogInfo info)
    {
        float unit = 10000000.0f;

        float allTime = (float)(info.rectTime - info.beginTime) / unit;

        // serverUseTime is divided by 1000 and subtracted from a seconds value, so it is taken as
        // milliseconds. For example, 25,000,000 ticks between begin and receive give 2.5 s; a
        // serverUseTime of 800 gives 0.8 s of server time, leaving 1.7 s of data time.
        float serverTime = info.serverUseTime / 1000.0f;

        float dataTime = allTime - serverTime;

        float serTime = serverTime;

        float loadUITime = (float)(info.loadUITime - info.rectTime) / unit;

        float handleTime = (float)(info.handleEndTime - info.loadUITime) / unit;

        float totalTime = (float)(info.handleEndTime - info.beginTime) / unit;

        string timeStr = string.Format("{0:f},{1:f},{2:f},{3:f}, {4:f}", dataTime, serTime, loadUITime, handleTime, totalTime);

        return timeStr;
    }
}
