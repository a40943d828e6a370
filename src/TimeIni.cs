/*
 * Keeps a server clock in seconds as a synced value plus local elapsed UTC time, and runs
 * registered callbacks when a sync completes. SP creates a persistent GameObject on first use, and
 * Awake adopts a scene-placed instance if none exists yet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 服务器时间：getCurrentSec 回包写入 currentTime（秒），之后按本地流逝时间往前走
/// </summary>
public class TimeIni : MonoBehaviour
{
    private static TimeIni sp;

    public static TimeIni SP
    {
        get
        {
            if (sp == null)
            {
                GameObject go = new GameObject("TimeIni");
                DontDestroyOnLoad(go);
                sp = go.AddComponent<TimeIni>();
            }
            return sp;
        }
    }

    /// <summary>服务器日期（getCurrentDate 回包原文，DateTime.Parse 可解析）</summary>
    public string currentDate = string.Empty;

    /// <summary>一次 getCurrentSec 回包后为 true，使用方读完自行置回 false</summary>
    public bool isRequestOver = false;

    private long syncTime;
    private DateTime syncAt = DateTime.UtcNow;
    private List<Action> timeHandlers = new List<Action>();

    void Awake()
    {
        if (sp == null)
        {
            sp = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>换场景后，之前场景的对时回包不算本场景的请求结果（时间保留）</summary>
    void OnLevelWasLoaded(int level)
    {
        isRequestOver = false;
    }

    /// <summary>
    /// 当前服务器时间（秒）：上次同步的值加上同步后本地经过的秒数
    /// </summary>
    public long currentTime
    {
        get
        {
            // Example: set to 1000 and read 5.7 s later, this gives 1005 because the cast
            // truncates. Before any set, it counts seconds since the instance was created.
            return syncTime + (long)(DateTime.UtcNow - syncAt).TotalSeconds;
        }
        set
        {
            syncTime = value;
            syncAt = DateTime.UtcNow;
        }
    }

    public DateTime GetServerTime()
    {
        // Treats currentTime as Unix seconds and converts the result to the device's local time
        // zone.
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(currentTime).ToLocalTime();
    }

    /// <summary>
    /// 登记一个对时回调，并向服务器请求时间；回包到达时（DoTimeEvent）执行
    /// </summary>
    public void SetTimeHandlerAndDo(Action handler)
    {
        // The same delegate registered twice keeps one entry, but every call still sends a new
        // getCurrentSec.
        if (!timeHandlers.Contains(handler))
        {
            timeHandlers.Add(handler);
        }
        HttpSendManager.SP.getCurrentSec();
    }

    public void RemoveTimeHandler(Action handler)
    {
        timeHandlers.Remove(handler);
    }

    /// <summary>
    /// 对时完成：执行所有登记的回调（回调里可以移除自己）
    /// </summary>
    public void DoTimeEvent()
    {
        // Iterates a copy because removing from the list during foreach would throw; handlers
        // added meanwhile run on the next sync.
        Action[] handlers = timeHandlers.ToArray();
        foreach (Action handler in handlers)
        {
            handler();
        }
    }
}
