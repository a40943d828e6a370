/*
 * Builds a one-time, de-duplicated queue of resource names and starts their background download
 * one name per call through GameAppCs.SP.StartLoadBacdkground. The list is built on the first
 * BeginLoadBackground call. A UI name with an entry in Ui2dManager.uidependMap is replaced by the
 * sources it depends on. GameAppCs.SP.isLoadBackground is shared with the loader: it is set while
 * names remain and cleared when the queue is empty. At that point the PlayerPrefs key
 * "IsBackgroundLoadOver" is written, which makes IsNeedLoadBackground return false in later
 * sessions. A second, separate queue holds loading-screen tasks that are started the same way but
 * are not marked as background loads.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class LoadBackgroundManager {

    /// <summary>
    /// Set by AddLoad so the name list and queue are built only once; AddName appends on every
    /// call, so running AddLoad twice would duplicate nameList.
    /// </summary>
    private bool isQueueReady = false;
    public bool isAddLoadToProgress = false;
    List<string> nameList = new List<string>();
    Queue<string> loadQueue = new Queue<string>();
    /// <summary>
    /// Filled by AddLoadToProgress and drained one name per StartLoadToProgress call.
    /// </summary>
    Queue<string> loadProgressQueue = new Queue<string>();


    private static LoadBackgroundManager manager = new LoadBackgroundManager();
    public static LoadBackgroundManager SP {
		get {
			return manager;
		}
	}

    private void AddName()
    {
        //只需要添加单个   如SelectGkCs第二个场景需要添加
        nameList.Add(RewardActive.NAME);
        nameList.Add(MedalBuyUI.NAME);
        nameList.Add(reward.NAME);
        nameList.Add(equipDino.NAME);
        nameList.Add(everyRoles.NAME);
        nameList.Add(RtopItem.NAME);
        nameList.Add(RdownItem.NAME);
        nameList.Add(record.NAME);
        nameList.Add(TerrRecord.NAME);
        nameList.Add(rolesele.NAME);
        nameList.Add(warMessage.NAME);
        nameList.Add(TaskUI.NAME);
        nameList.Add(GuiderController.NAME);
        nameList.Add(TaskPop.NAME);
        //主UI
        nameList.Add(MainCs.NAME);
        nameList.Add(PackageCs_New.NAME);
        nameList.Add(DNABook.NAME);
        nameList.Add(DinoPop.NAME);
        nameList.Add(ArmyCs.NAME);
        nameList.Add(FormationUICs.NAME);
        nameList.Add(BattleControlUICs.NAME);
        nameList.Add(BttleOverCs.NAME);
        nameList.Add(EquipBuy.NAME);
        nameList.Add(FriendUI.NAME);
        nameList.Add(FactoryUI.NAME);
        nameList.Add(FactoryConfirm.NAME);
        nameList.Add(FactoryAccu.NAME);
        nameList.Add(TradeUI.NAME);
        nameList.Add(TradeKnapsackUI.NAME);
        nameList.Add(FriendTradeUI.NAME);
        nameList.Add(TradeRouteUI.NAME);
        nameList.Add(SelectGkCs.NAME);
        nameList.Add(SelectGkDescCs.NAME);
        nameList.Add(geniusTree.NAME);
        nameList.Add(popForIcons.NAME);
    }

    void AddLoad()
    {
        AddName();
        // Each UI name yields either its dependency sources or itself. The Contains checks keep a
        // source shared by several UIs from being queued twice.
        for (int i = 0; i < nameList.Count; i++)
        {
            //判断是否是组合图集
            if(GameAppCs.SP.Ui2dManager.uidependMap.ContainsKey(nameList[i]))
            {
                DependUI tmpUiDepend = GameAppCs.SP.Ui2dManager.uidependMap[nameList[i]];

                // If the map entry is null or its name differs from the key, nothing at all is
                // queued for that UI name.
                if(tmpUiDepend != null && tmpUiDepend.name == nameList[i])
                {


                    //循环其内部需要加载的资源
                    foreach (Source sourceItem in tmpUiDepend.list)
                    {
                        //判断资源是否已经存在于下载队列
                        if (!loadQueue.Contains(sourceItem.name))
                        {
                            //添加到下载队列
                            loadQueue.Enqueue(sourceItem.name);
                        }
                    }

                    
                }
            }
            else
            {
                //判断资源是否已经存在于下载队列
                if (!loadQueue.Contains(nameList[i]))
                {
                    //添加到下载队列
                    loadQueue.Enqueue(nameList[i]);
                }
            }

        }

        isQueueReady = true;
    }

    /// <summary>
    /// Returns false if background loading already completed in an earlier session, if a background
    /// load is in progress, or while the login progress view is shown.
    /// </summary>
    public bool IsNeedLoadBackground()
    {
        //判断是否已经从已进入游戏界面，已经后台加载完全部非加密后的资源
      
        if (PlayerPrefs.HasKey("IsBackgroundLoadOver") && PlayerPrefs.GetInt("IsBackgroundLoadOver") == 1)
        {
            return false;
        }

        if (GameAppCs.SP.isLoadBackground) { return false; }

        if (GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf) { return false; }

        return true;

    }


    public void BeginLoadBackground()
    {

        if (!isQueueReady)
            AddLoad();

        //判断是否还有资源待下载
        if (loadQueue.Count > 0)
        {
            GameAppCs.SP.isLoadBackground = true;

            //获取下一个待下载资源
            string loadName = loadQueue.Dequeue();

            GameAppCs.SP.StartLoadBacdkground(loadName);
            Debug.Log("------------" + loadName + "-------------");
        }
        else
        {

            Debug.Log("---------------后台下载资源完毕！！！！----------------");

            GameAppCs.SP.isLoadBackground = false;

            // The flag is only written when the key is absent. An existing key keeps its stored
            // value.
            if (!PlayerPrefs.HasKey("IsBackgroundLoadOver"))
            {
                PlayerPrefs.SetInt("IsBackgroundLoadOver", 1);
            }

        }
    }

    //增加加载进度条任务
    public void AddLoadToProgress(string _name)
    {
        loadProgressQueue.Enqueue(_name);
    }

    public int GetLoadCountToProgress()
    {
        return loadProgressQueue.Count;
    }

    //开始加载loading界面任务
    public void StartLoadToProgress()
    {

        // Clearing isLoadBackground marks the load started here as a loading-screen task rather
        // than a background one. isAddLoadToProgress stays true until a call finds the queue
        // empty.
        if (loadProgressQueue.Count > 0)
        {
            isAddLoadToProgress = true;
            GameAppCs.SP.isLoadBackground = false;

            //获取下一个待下载资源
            string loadName = loadProgressQueue.Dequeue();

            GameAppCs.SP.StartLoadBacdkground(loadName);
        }
        else
        {
            isAddLoadToProgress = false;
        }
    }

}
