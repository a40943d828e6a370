/*
 * Moves a character along the waypoints in its CPath in the horizontal x–z plane. StartMove takes
 * path batches, adds them to stepPaths and places the character where speed times elapsed time
 * would bring it. While the run animation is set, Breath advances the character each frame through
 * CalculateVelocity and Moveing. Each walk keeps nowIndex on the next waypoint to reach and uses
 * GetTargetPoint to cut a segment at the leftover distance. SynSearchPath throttles and filters
 * requests before calling SearchPath, and StopMove or ClearPath empty the path.
 */
using System.Collections.Generic;
using UnityEngine;

// 继承于CMoveObject，是MMO团队化作战游戏中的一种统称
// 包括怪物、玩家
public class CCharacter : CMoveObject
{
    public CCharacter(int id, EObjectType type, string modelCode) : base(id, type, modelCode)
    {
        MovePath = new CPath();

        // Every walk below budgets Speed times elapsed time, so at speed 4 a gap of 0.5 s gives 2
        // units.
        Speed = 4f;
    }
    
    // Properties
    public string Title { get; set; }

    public int Level { get; set; }
    public byte Sex { get; set; }

    public int Hp { get; protected set; }
    public int Mp { get; protected set; }
    public int MaxHp { get; protected set; }
    public int MaxMp { get; protected set; }
    
    public CPath MovePath { get; protected set; }

    public void SetCharacherHp(int hp)
    {
        Hp = hp;
    }
    public void SetCharacherMaxHp(int maxHp)
    {
        MaxHp = maxHp;
    }
    public void SetCharacherMp(int mp)
    {
        Mp = mp;
    }
    public void SetCharacherMaxMp(int maxMp)
    {
        MaxMp = maxMp;
    }

    public void SendPathsToServer(int type, List<Vector3> paths)
    {
        MovePath.IsSeek = true;
        if (MovePath.IsSeek)
        {

        }
        else
        {
            Debug.Log("不是主动寻路对象,不能发送路径");
        }
    }

    public void SynSearchPath(Vector3 startPos, Vector3 targetPos)
    {
        // Allows at most one search per REPATH_RATE (0.3 s). lastPath is stamped before the
        // distance check, so a request that is too short still uses up the slot.
        if (Time.time - MovePath.lastPath < CPath.REPATH_RATE)
        {
            return;
        }
        MovePath.lastPath = Time.time;
        // A zero startPos means the start must be derived: while running it is the waypoint being
        // walked to, otherwise the present position.
        if (startPos == Vector3.zero)
        {
            if (getAnimState() == EAnimName.run)
            {
                startPos = MovePath.stepPaths[MovePath.nowIndex];
            }
            else
            {
                startPos = GetPosition();
            }
        }

        // Unlike the walks below, this distance is measured in full 3D, and targets closer than
        // MIN_DIST (0.6) are not searched.
        if (Vector3.Distance(startPos, targetPos) >= CPath.MIN_DIST)
        {
            SearchPath(startPos, targetPos);
        }
    }


    public void DestoryPath()
    {
        ClearPath();
    }

    //根据位移和时间位移计算出位置

    Vector3 GetStartVec(float tm, bool needChange)
    {
        // Predicts where tm seconds of travel from the current position would end along stepPaths,
        // without moving the character, using the same segment walk as StartMove. It returns
        // Vector3.zero when the travel reaches or passes the last waypoint, and it writes the
        // reached index back to nowIndex only when needChange is set.
        float dist = Speed * tm;
        Vector3 nowPoint = GetPosition();
        Vector3 resulet;
        Vector3 foot = nowPoint;//上个脚印

        float newDist = 0;
        float footDist = 0;
        int pathIndex = MovePath.nowIndex;
        while (true)
        {
            if (pathIndex < MovePath.stepPaths.Count - 1)
            {
                resulet = MovePath.stepPaths[pathIndex];
                footDist = Mathf.Sqrt((foot.x - resulet.x) * (foot.x - resulet.x) + (foot.z - resulet.z) * (foot.z - resulet.z));
                if (dist > newDist + footDist)
                {
                    foot = MovePath.stepPaths[pathIndex];
                    pathIndex++;
                    newDist += footDist;
                }
                else if (dist < newDist + footDist)
                {
                    resulet = GetTargetPoint(foot, resulet, dist - newDist);
                    break;
                }
                else if (dist == newDist + footDist)
                {
                    pathIndex++;
                    break;
                }
            }
            else
            {
                resulet = MovePath.stepPaths[pathIndex];
                footDist = Mathf.Sqrt((foot.x - resulet.x) * (foot.x - resulet.x) + (foot.z - resulet.z) * (foot.z - resulet.z));
                if (dist < newDist + footDist)
                {
                    resulet = GetTargetPoint(foot, resulet, dist - newDist);
                }
                else
                {
                    return Vector3.zero;
                }
                break;
            }
        }
        if (needChange) //一次计算，需要将目标点改为所求的点
        {
            MovePath.nowIndex = pathIndex;
        }
        return resulet;
    }

    //真正移动

    public void StartMove(int index, Vector3 feetsPoint, float stm, List<Vector3> paths)
    {
        //判读路径起始点是否和上次最后一个点相同，如果不是清空路径
        bool pathChange = false;
        //首路径开始
        if (index == 0)
        {
            // Places the character where it should be after stm seconds on the path, starting from
            // feetsPoint. A batch with index 0 replaces the old list. If its first point differs
            // from the waypoint being walked to, pathChange makes the loop below drop that point.
            // A batch with any other index is appended.
            if (paths != null && paths.Count > 0 && MovePath.stepPaths.Count > 0 && IsEqualVec(MovePath.stepPaths[MovePath.nowIndex], paths[0]) == false)
            {
                pathChange = true;
            }
            MovePath.stepPaths.Clear();
            MovePath.nowIndex = index;
        }

        if (paths != null && paths.Count > 0)
        {
            for (int i = 0; i < paths.Count; i++)
            {
                if (i == 0 && pathChange == true)
                {
                    continue;
                }
                MovePath.stepPaths.Add(paths[i]);
            }
        }

        // Example: Speed 4 and stm 0.5 give dist 2. From (0,0,0) with stepPaths [(1,0,0),(1,0,3)],
        // the first segment uses 1 unit. The last segment is then cut 1 unit along, so toPoint
        // becomes (1,0,1) and pathIndex ends at 1.
        float dist = Speed * stm;
        Vector3 toPoint;
        Vector3 foot = feetsPoint;
        float footDist = 0;
        float newDist = 0;
        int pathIndex = MovePath.nowIndex;

        // The waypoint walk runs only when dist is nonzero and waypoints exist. Otherwise the
        // character snaps straight to feetsPoint.
        if (dist != 0 && MovePath.stepPaths.Count > 0)
        {
            while (true)
            {
                if (pathIndex < MovePath.stepPaths.Count - 1)
                {
                    toPoint = MovePath.stepPaths[pathIndex];
                    // Distances ignore y, and footDist adds up the length already walked over the
                    // passed segments.
                    newDist = Mathf.Sqrt((foot.x - toPoint.x) * (foot.x - toPoint.x) + (foot.z - toPoint.z) * (foot.z - toPoint.z));
                    if (dist > footDist + newDist) //当前位移前进的距离大于预计从前一个点到当前点的距离
                    {
                        foot = MovePath.stepPaths[pathIndex];
                        pathIndex++;
                        footDist += newDist;
                    }
                    else if (dist < footDist + newDist)//当前位移前进的距离小于预计从前一个点到当前点的距离
                    {
                        //dist-footDist 为真实位移的理论所需要的前值脚印点位移
                        //在前值脚印和当前点里面取点，深目标点前移后，得到实际真实模拟位移后的插值点
                        toPoint = GetTargetPoint(foot, toPoint, dist - footDist);
                        break;
                    }
                    else if (dist == footDist + newDist)//当前位移前进的距离等于预计从前一个点到当前点的距离
                    {
                        //即正好走到上一个目标点
                        pathIndex++;
                        break;
                    }
                }
                else
                {
                    //需要算出剩余的位置
                    toPoint = MovePath.stepPaths[pathIndex];
                    newDist = Mathf.Sqrt((foot.x - toPoint.x) * (foot.x - toPoint.x) + (foot.z - toPoint.z) * (foot.z - toPoint.z));
                    // If the budget reaches or passes the final waypoint, toPoint stays on that
                    // waypoint, so the character stops there and does not overshoot.
                    if (dist < footDist + newDist)
                    {
                        toPoint = GetTargetPoint(foot, toPoint, dist - footDist);
                    }
                    break;
                }
            }
        }
        else
        {
            //路径点为空，而标记点不为空,登录进入场景的时候发生
            toPoint = feetsPoint;
        }

        Vector3 now = GetPosition();
        newDist = Mathf.Sqrt((now.x - toPoint.x) * (now.x - toPoint.x) + (now.z - toPoint.z) * (now.z - toPoint.z));
        // A horizontal move shorter than MIN_DIST (0.6) is ignored. nowIndex advances only
        // together with the position, so a tiny step leaves the walk state untouched.
        if (newDist >= CPath.MIN_DIST)
        {
            MovePath.nowIndex = pathIndex;
            this.SetPosition(toPoint);
        }
        
        // Breath moves only characters whose animation state is run, so this keeps per-frame
        // movement going after the jump.
        if (getAnimState() != EAnimName.run)
        {
            PlayAnimation(EAnimName.run);
        }
    }

    public void StopMove(Vector3 vec)
    {
        // Switching to idle makes Breath stop calling Moveing.
        PlayAnimation(EAnimName.idle);
        ClearPath();
    }

    void Moveing()
    {
        // A zero velocity means the path is empty or its end has been reached. The character then
        // switches to idle, which also stops later Breath calls from moving it.
        Vector3 velocity = CalculateVelocity();
        if (IsEqualVec(velocity, Vector3.zero))
        {
            PlayAnimation(EAnimName.idle);
        }
        else
        {
            if (getAnimState() != EAnimName.run)
            {
                PlayAnimation(EAnimName.run);
            }
            Move(velocity);
        }
    }

    protected Vector3 CalculateVelocity()
    {
        // Each frame resets moveDist and sets the budget needMoveDist to deltaTime × Speed, so
        // 0.02 s at speed 4 gives 0.08. The walk advances MovePath.nowIndex in place past every
        // waypoint the budget covers, then returns the displacement from the current position to
        // the point reached.
        MovePath.moveDist = 0;//每帧需要重置
        MovePath.needMoveDist = Time.deltaTime * Speed;
        Vector3 target;
        /// 取开始位移位置段再衔接下一段角色模型的进度位置
        Vector3 foot = GetPosition();
        /// 初始化比较点为开始点
        Vector3 next = foot;
        int i = 0;
        float deltaMv = 0;
        if (MovePath.stepPaths.Count == 0)
        {
            return Vector3.zero;
        }
        while (true)
        {
            if (MovePath.nowIndex < MovePath.stepPaths.Count - 1)
            {
                target = MovePath.stepPaths[MovePath.nowIndex];
                deltaMv = Mathf.Sqrt((next.x - target.x) * (next.x - target.x) + (next.z - target.z) * (next.z - target.z));
                if (MovePath.needMoveDist > MovePath.moveDist + deltaMv)
                {
                    next = MovePath.stepPaths[MovePath.nowIndex];
                    MovePath.nowIndex++;
                    MovePath.moveDist += deltaMv;
                }
                else if (MovePath.needMoveDist < MovePath.moveDist + deltaMv)
                {
                    target = GetTargetPoint(next, target, MovePath.needMoveDist - MovePath.moveDist);
                    break;
                }
                else if (MovePath.needMoveDist == MovePath.moveDist + deltaMv)//重合
                {
                    MovePath.nowIndex++;
                    break;
                }
            }
            else
            {
                #region 计算要停止的那个点上面的移动信息
                target = MovePath.stepPaths[MovePath.nowIndex];
                deltaMv = Mathf.Sqrt((next.x - target.x) * (next.x - target.x) + (next.z - target.z) * (next.z - target.z));
                if (MovePath.needMoveDist < MovePath.moveDist + deltaMv)
                {
                    target = GetTargetPoint(next, target, MovePath.needMoveDist - MovePath.moveDist);
                }
                else
                {

                    // When the frame's budget would reach or pass the final waypoint, the zero
                    // result makes Moveing switch to idle, and the character is not snapped onto
                    // that waypoint.
                    return Vector3.zero;
                }
                break;
                #endregion
            }
        }
        // Returned as a displacement because Move takes a motion vector, not a position.
        return target - foot;
    }

    //移动

    public void Breath()
    {
        // Moves one frame only while the recorded animation state is run; StartMove and Moveing
        // set that state.
        if (getAnimState() == EAnimName.run)
        {
            Moveing();
        }
    }

    //清除路径

    public void ClearPath()
    {
        // Sends the walk back to the first index, empties stepPaths, and empties and drops the
        // paths list.
        MovePath.nowIndex = 0;
        if (MovePath.paths != null)
        {
            MovePath.paths.Clear();
            MovePath.paths = null;
        }
        MovePath.stepPaths.Clear();
    }


    bool IsEqualVec(Vector3 vec1, Vector3 vec2)
    {
        // An exact float comparison of all three components with no tolerance, unlike Unity's
        // approximate == on Vector3.
        if (vec1.x == vec2.x && vec1.y == vec2.y && vec1.z == vec2.z)
        {
            return true;
        }
        return false;
    }


    Vector3 GetTargetPoint(Vector3 stVec, Vector3 edVec, float dist)
    {
        float k, b, a, deltX, deltZ;
        // Returns the point dist units from stVec towards edVec in the x–z plane, keeping stVec.y.
        // Each diagonal branch takes the angle to the right or left axis in degrees, converts it
        // with π/180 and steps by cos and sin. For example, from (0,0,0) towards (3,0,4) the angle
        // is about 53.13°, so dist 2.5 gives (1.5,0,2). If both points share x and z, no branch
        // matches and Vector3.zero comes back.
        Vector3 resultVec = Vector3.zero;
        if (stVec.x < edVec.x && stVec.z < edVec.z)
        {
            a = Vector3.Angle(edVec - stVec, Vector3.right) * 0.017453292f;
            k = Mathf.Tan(a);
            b = stVec.z - k * stVec.x;
            deltX = Mathf.Cos(a) * dist;
            deltZ = Mathf.Sin(a) * dist;
            resultVec = new Vector3(stVec.x + deltX, stVec.y, stVec.z + deltZ);
        }
        else if (stVec.x > edVec.x && stVec.z > edVec.z)
        {
            a = Vector3.Angle(edVec - stVec, Vector3.left) * 0.017453292f;
            k = Mathf.Tan(a);
            b = stVec.z - k * stVec.x;
            deltX = Mathf.Cos(a) * dist;
            deltZ = Mathf.Sin(a) * dist;
            resultVec = new Vector3(stVec.x - deltX, stVec.y, stVec.z - deltZ);
        }
        else if (stVec.x > edVec.x && stVec.z < edVec.z)
        {
            // Here the angle to the right axis is over 90°, so the negative cosine moves x down
            // while the sine moves z up.
            a = Vector3.Angle(edVec - stVec, Vector3.right) * 0.017453292f;
            k = Mathf.Tan(a);
            b = stVec.z - k * stVec.x;
            deltX = Mathf.Cos(a) * dist;
            deltZ = Mathf.Sin(a) * dist;
            resultVec = new Vector3(stVec.x + deltX, stVec.y, stVec.z + deltZ);
        }
        else if (stVec.x < edVec.x && stVec.z > edVec.z)
        {
            // Here the angle to the left axis is over 90°, so subtracting a negative cosine moves
            // x up and subtracting the sine moves z down.
            a = Vector3.Angle(edVec - stVec, Vector3.left) * 0.017453292f;
            k = Mathf.Tan(a);
            b = stVec.z - k * stVec.x;
            deltX = Mathf.Cos(a) * dist;
            deltZ = Mathf.Sin(a) * dist;
            resultVec = new Vector3(stVec.x - deltX, stVec.y, stVec.z - deltZ);
        }
        else if (stVec.x == edVec.x && stVec.z > edVec.z)
        {
            resultVec = new Vector3(stVec.x, stVec.y, stVec.z - dist);
        }
        else if (stVec.x == edVec.x && stVec.z < edVec.z)
        {
            resultVec = new Vector3(stVec.x, stVec.y, stVec.z + dist);
        }
        else if (stVec.x > edVec.x && stVec.z == edVec.z)
        {
            resultVec = new Vector3(stVec.x - dist, stVec.y, stVec.z);
        }
        else if (stVec.x < edVec.x && stVec.z == edVec.z)
        {
            resultVec = new Vector3(stVec.x + dist, stVec.y, stVec.z);
        }
        return resultVec;
    }
}
