/*
 * Sets up the exploration map. It shows the map UI, hides the level-select UI, greys out the
 * chapters missing from cacheMem.map2dChapters and requests the explore data. A chapter click,
 * when touchEnabled is true and the chapter is open, stores the chapter id and sends a
 * getInstancesOfChapter request with a small JSON body. Update checks isUIClose every frame, so
 * other code can ask for a chapter refresh on the next frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;

/// <summary>
/// 探索地图场景脚本：打开地图UI，按已开启章节显示章节点，点击章节请求副本信息
/// </summary>
public class Map2dCs : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnDestroy only while it still refers to this object.
    /// </summary>
    public static Map2dCs Instance;

    /// <summary>
    /// 章节点，下标为章节编号-1
    /// </summary>
    public List<GameObject> chapters = new List<GameObject>();

    //关卡选择面板打开时关闭地图点击
    public bool touchEnabled = true;
    //关卡选择面板关闭后刷新章节
    public bool isUIClose = false;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        for (int i = 0; i < chapters.Count; i++)
        {
            UIEventListener.Get(chapters[i]).onClick = OnChapterClick;
        }
        GameAppCs.SP.Ui2dManager.ShowUIByName2(MapUICs.NAME, true, 1);
        GameAppCs.SP.Ui2dManager.ShowUIByName2(SelectGkCs.NAME, false, 1);
        // The chapters are drawn from the cached open list before the explore request is sent.
        makePop();
        HttpSendManager.SP.SendGoExpore();
    }

    void Update()
    {
        if (isUIClose)
        {
            isUIClose = false;
            makePop();
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 已开启的章节可点击，其余置灰
    /// </summary>
    public void makePop()
    {
        for (int i = 0; i < chapters.Count; i++)
        {
            // Chapter numbers start at 1, so chapters[0] is chapter 1.
            bool open = cacheMem.map2dChapters.Contains(i + 1);
            // Locked chapters lose their collider and are dimmed to half brightness.
            chapters[i].GetComponent<BoxCollider>().enabled = open;
            UISprite sp = chapters[i].GetComponent<UISprite>();
            if (sp != null)
            {
                sp.color = open ? Color.white : new Color(0.5f, 0.5f, 0.5f);
            }
        }
    }

    private void OnChapterClick(GameObject obj)
    {
        if (!touchEnabled)
        {
            return;
        }
        int chapter = chapters.IndexOf(obj) + 1;
        // Checked again on click as well as through the collider.
        if (!cacheMem.map2dChapters.Contains(chapter))
        {
            return;
        }
        CacheManager.SP.currentChapterId = chapter;
        SendGetInstancesOfChapter(chapter);
    }

    //根据章节编号获取副本信息
    private void SendGetInstancesOfChapter(int chapter)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WritePropertyName("chaptercode");
        // chaptercode is written as a string, so chapter 3 becomes "3".
        writer.Write(chapter + "");
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ExploreAction.getInstancesOfChapter", sb.ToString(), true, false, string.Empty);
    }
}
