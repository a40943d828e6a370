/*
 * Moves a Din figure along two chains of child waypoints in a repeating four-phase loop and tells
 * it which pose to show. On the first enable, the waypoints are collected and the figure is placed
 * on the first one. After that, each Update advances the figure one fixed step through setFps. In
 * setFps, type selects the phase and index the target waypoint. Phases walk forward through Rpos1,
 * back through Rpos1, forward through Rpos2, and back through Rpos2 before teleporting to the
 * start.
 */
using UnityEngine;
using System.Collections.Generic;

public class DinoMan : MonoBehaviour {

    public Din ma;
    public List<Transform> Rpos1 = new List<Transform>();
    public List<Transform> Rpos2 = new List<Transform>();
    private Vector3 p=new Vector3();
    /// <summary>
    /// World units moved per Update call; the step is not scaled by frame time.
    /// </summary>
    private float speed = 0.018f;
    /// <summary>
    /// One-time setup flag: 0 before the first OnEnable, 1 afterwards, which enables movement in
    /// Update.
    /// </summary>
    private int a;

    private int type;
    private int count;
    private int index;
	// Use this for initialization
	void OnEnable () {
        if (a==0)
        {
            FindIni();
            a=1;
            ma.transform.position = Rpos1[0].position;
            p = ma.transform.position;
        }
	}
    /// <summary>
    /// 查找初始化位置
    /// </summary>
    private void FindIni()
    {
        Rpos1.Clear();
        Rpos2.Clear();
        for (int i = 0; i < 8; i++)
        {
            // Rpos1 holds children pos1 to pos8 at indices 0 to 7; a missing child adds null.
            Rpos1.Add(transform.Find("pos" + (i + 1)));
        }
        Rpos2.Add(Rpos1[0]);
        Rpos2.Add(Rpos1[1]);
        Rpos2.Add(Rpos1[2]);
        for (int i = 0; i < 3; i++)
        {
            // Rpos2 reuses pos1 to pos3, then adds pos11, pos21 and pos31 at indices 3 to 5.
            Rpos2.Add(transform.Find("pos" + (i + 1) + "1"));
        }
    }
    private void setFps()
    {
        if (type == 0)
        {
            // Arrival is tested on x and y only, within 0.05. On arrival, the figure snaps to the
            // waypoint and targets the next one. Otherwise it steps toward it and reports the
            // segment's starting waypoint (index - 1) as the pose index.
            if (Mathf.Sqrt(Mathf.Pow(ma.transform.position.x - Rpos1[index].position.x, 2) + Mathf.Pow(ma.transform.position.y - Rpos1[index].position.y, 2)) < 0.05f)
            {
                ma.transform.position = Rpos1[index].position;
                index++;
            }
            else
            {
                ma.transform.Translate((Rpos1[index].position - ma.transform.position).normalized * speed);
                ma.setType(type, index-1);
            }
            // After arriving at pos8, index is 8. It becomes 6, and the type 1 block below runs in
            // the same call.
            if (index == 8)
            {
                type=1;
                index = index-2;
            }
        }
        if (type == 1)
        {
            if (Mathf.Sqrt(Mathf.Pow(ma.transform.position.x - Rpos1[index].position.x, 2) + Mathf.Pow(ma.transform.position.y - Rpos1[index].position.y, 2)) < 0.05f)
            {
                ma.transform.position = Rpos1[index].position;
                index--;
            }
            else
            {
                ma.transform.Translate((Rpos1[index].position - ma.transform.position).normalized * speed);
                ma.setType(type, index+1);
            }
            // Reaching Rpos1[2] sets index to 1, which restarts at 2 in Rpos2, the same transform.
            // The figure therefore arrives there immediately.
            if (index == 1)
            {
                type = 2;
                index = index + 1;
            }
        }
        if (type == 2)
        {
            if (Mathf.Sqrt(Mathf.Pow(ma.transform.position.x - Rpos2[index].position.x, 2) + Mathf.Pow(ma.transform.position.y - Rpos2[index].position.y, 2)) < 0.05f)
            {
                ma.transform.position = Rpos2[index].position;
                index++;
            }
            else
            {
                ma.transform.Translate((Rpos2[index].position - ma.transform.position).normalized * speed);
                ma.setType(type, index-1);
            }
            if (index == 6)
            {
                type = 3;
                index = index - 2;
            }
        }
        if (type == 3)
        {
            if (Mathf.Sqrt(Mathf.Pow(ma.transform.position.x - Rpos2[index].position.x, 2) + Mathf.Pow(ma.transform.position.y - Rpos2[index].position.y, 2)) < 0.05f)
            {
                ma.transform.position = Rpos2[index].position;
                index--;
            }
            else
            {
                ma.transform.Translate((Rpos2[index].position - ma.transform.position).normalized * speed);
                ma.setType(type, index+1);
            }
            // Index 0 is reached on arriving at Rpos2[1]. The figure then jumps to Rpos1[0], and
            // type 0 resumes on the next Update because its block has already been passed.
            if (index == 0)
            {
                index = 0;
                ma.transform.position = Rpos1[0].position;
                type = 0;
            }
        }
    }
    void Update()
    {
        if (a==1)
        {
            setFps();
        }
    }
}
