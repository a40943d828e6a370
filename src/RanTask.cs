/*
 * Lays out up to three random-task entries. On enable it caches five anchor transforms once and
 * fills one TaskItem per cached random task. It then resets the three entries to the first three
 * anchors and shows as many as there are tasks. setPropertiesAct expands one entry, collapses the
 * rest and pushes later entries to the fourth and fifth anchors, or with open false moves them
 * back. PositionINi and setPostion index trans, so the anchors must be collected first.
 */
using System.Collections.Generic;
using UnityEngine;

public class RanTask : MonoBehaviour
{
    /// <summary>
    /// Filled once from children grid/pos1 to grid/pos5 at indices 0–4. The layout reads all five
    /// indices, so each of those children must exist.
    /// </summary>
    public List<Transform> trans;

    public TaskItem misson0;
    public TaskItem misson1;
    public TaskItem misson2;

    /// <summary>
    /// Becomes 1 once the anchors are collected, so later enables and updateRndTask calls don't
    /// rebuild the list.
    /// </summary>
    private int InitiallIndex = 0;


    private void OnEnable()
    {
        INi();
        
    }

    private void INi()
    {
        getTransListIni();
        updateRndTask();
    }

    /// <summary>
    /// 位置待用
    /// </summary>
    private void getTransListIni()
    {
        if (InitiallIndex == 0)
        {
            // Discards whatever the serialized list held before the children are collected.
            trans.Clear();
            for (int i = 1; i < 6; i++)
            {
                trans.Add(this.transform.Find("grid/pos" + i).GetComponent<Transform>());

            }
            InitiallIndex = 1;
        }

    }

    /// <summary>
    /// 更新任务
    /// </summary>
    public void updateRndTask()
    {
        // All three entries are activated first. Tasks past index 2 in rndTask fall to the default
        // case and get no entry.
        misson0.gameObject.SetActive(true);
        misson1.gameObject.SetActive(true);
        misson2.gameObject.SetActive(true);

        for (int i = 0; i < CacheManager.SP.taskVo.rndTask.Count; i++)
        {

            switch (i)
            {

                case 0:
                    {
                        misson0.task_notice.gameObject.SetActive(true);
                        // updateRndInfo receives the entry's index into rndTask.
                        misson0.updateRndInfo(0);


                    }
                    break;

                case 1:
                    {
                        misson1.task_notice.gameObject.SetActive(true);
                        misson1.updateRndInfo(1);

                    }
                    break;

                case 2:
                    {
                        misson2.task_notice.gameObject.SetActive(true);
                        misson2.updateRndInfo(2);

                    }
                    break;

                default:
                    break;

            }

        }
        getTransListIni();

        SetAct();
    }
    /// <summary>
    /// 设置位置
    /// </summary>
    private void SetAct()
    {
        // Positions are reset before visibility is set, so an earlier expanded layout isn't kept.
        // A count of 0 hides every entry, and 1–3 shows that many. A count above 3 matches no
        // branch and leaves all three shown.
        PositionINi();
        if (CacheManager.SP.taskVo.rndTask.Count == 0)
        {

            misson0.gameObject.SetActive(false);
            misson1.gameObject.SetActive(false);
            misson2.gameObject.SetActive(false);
        }
        else if (CacheManager.SP.taskVo.rndTask.Count == 1)
        {

            misson0.gameObject.SetActive(true);
            misson1.gameObject.SetActive(false);
            misson2.gameObject.SetActive(false);

        }
        else if (CacheManager.SP.taskVo.rndTask.Count == 2)
        {

            misson0.gameObject.SetActive(true);
            misson1.gameObject.SetActive(true);
            misson2.gameObject.SetActive(false);

        }
        else if (CacheManager.SP.taskVo.rndTask.Count == 3)
        {

            misson0.gameObject.SetActive(true);
            misson1.gameObject.SetActive(true);
            misson2.gameObject.SetActive(true);

        }
    }
    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="i"></param>
    /// <param name="open"></param>
    private void setPostion(int i, bool open = true)
    {
        // Opening entry i expands it, collapses the others and shifts later entries to trans[3]
        // and trans[4]. With three tasks, opening 0 moves entry 1 to trans[3] and entry 2 to
        // trans[4]. Opening 1 puts 0 and 1 on trans[0] and trans[1] and entry 2 on trans[4].
        // Opening 2 keeps all on the first three anchors. With no tasks nothing happens.
        if (open)
        {
            if (i == 0)
            {
                if (CacheManager.SP.taskVo.rndTask.Count == 0)
                {

                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 1)
                {
                    misson0.showRndItem(true);

                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 2)
                {
                    misson0.showRndItem(true);
                    misson1.showRndItem(false);

                    misson0.transform.position = trans[0].position;
                    misson1.transform.position = trans[3].position;
                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 3)
                {
                    misson0.showRndItem(true);
                    misson1.showRndItem(false);
                    misson2.showRndItem(false);

                    misson1.transform.position = trans[3].position;
                    misson2.transform.position = trans[4].position;
                }

            }
            else if (i == 1)
            {
                if (CacheManager.SP.taskVo.rndTask.Count == 0)
                {

                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 1)
                {
                    misson0.showRndItem(false);

                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 2)
                {
                    misson0.showRndItem(false);
                    misson1.showRndItem(true);

                    misson0.transform.position = trans[0].position;
                    misson1.transform.position = trans[1].position;

                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 3)
                {
                    misson0.showRndItem(false);
                    misson1.showRndItem(true);
                    misson2.showRndItem(false);

                    misson0.transform.position = trans[0].position;
                    misson1.transform.position = trans[1].position;
                    misson2.transform.position = trans[4].position;
                }

            }
            else if (i == 2)
            {
                if (CacheManager.SP.taskVo.rndTask.Count == 0)
                {

                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 1)
                {
                    misson0.showRndItem(false);
                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 2)
                {
                    misson0.showRndItem(false);
                    misson1.showRndItem(false);
                }
                else if (CacheManager.SP.taskVo.rndTask.Count == 3)
                {
                    misson0.showRndItem(false);
                    misson1.showRndItem(false);
                    misson2.showRndItem(true);

                    misson0.transform.position = trans[0].position;
                    misson1.transform.position = trans[1].position;
                    misson2.transform.position = trans[2].position;
                }
            }
        }
        else
        {
            // Closing only restores the first three anchors. showRndItem isn't called, so each
            // entry keeps its expanded or collapsed state.
            PositionINi();
        }
    }

    /// <summary>
    /// 设置位置初始
    /// </summary>
    private void PositionINi()
    {
        misson0.transform.position = trans[0].position;
        misson1.transform.position = trans[1].position;
        misson2.transform.position = trans[2].position;

    }
    /// <summary>
    /// 设置任务可否显示
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="open"></param>
    public void setPropertiesAct(string _name, bool open = true)
    {

        // Names other than "Rnd0", "Rnd1" and "Rnd2" are ignored.
        if (_name == "Rnd0")
        {

            setPostion(0, open);
        }
        else if (_name == "Rnd1")
        {
            setPostion(1, open);
        }
        else if (_name == "Rnd2")
        {
            setPostion(2, open);
        }

    }
    private void Update()
    {
    }
}
