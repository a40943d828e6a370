/*
 * Holds one character's path state, which CCharacter reads and writes: the stepPaths waypoints,
 * nowIndex of the next one to reach, per-frame distance scratch values and the repath timing.
 */
using System.Collections.Generic;

using UnityEngine;

public class CPath
{
    public List<UnityEngine.Vector3> paths;//路径
    public int nowIndex = 0;//当前的点路
    public Vector3 startPos;
    public Vector3 targetPos;
    public float needMoveDist = 0;
    public float moveDist = 0;

    public float netDelayTm = 0;
    //角色前进路径的当前点集
    public List<UnityEngine.Vector3> stepPaths = new List<UnityEngine.Vector3>();
    public static readonly float DELAY_TIME = 0.1f;
    //发送寻路的时间
    public float lastPath = Time.time;
    //下次发送直接间隔值
    public float sendSeverRate = 1;
    public static readonly float REPATH_RATE = 0.3f;
    public static readonly float MIN_DIST = 0.6f;
    public bool targetSame = true;
    public bool canPath = true;
    /// <summary>
    /// 是否是主动寻路对象
    /// </summary>
    public bool IsSeek { get; set; }

    public void PathOver()
    {
        // Resets the timing, the distance and the paths list and re-enables pathing. stepPaths and
        // nowIndex are left for ClearPath to reset.
        netDelayTm = 0;
        moveDist = 0;
        paths = null;

        canPath = true;

    }
}
