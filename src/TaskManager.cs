/*
 * Holds task and guide state as a lazily created singleton. It talks to the server through
 * SendTaskMsg, which wraps the user code and one optional key in JSON. Every reply that carries a
 * task list passes through ReadTasks. ReadTasks rebuilds the cached main and random tasks, derives
 * the guide flags from the main task code, and refreshes the main UI badges and any open task
 * window. addTaskProcess turns local game events into progress requests for matching unfinished
 * tasks, and login requests also set shouldShowTaskUI.
 */
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// 任务管理：主线/随机任务与活跃度的请求、回包处理，任务进度统计，以及新手引导相关的状态
/// 任务列表回包（queryTaskByType、taskComplete、randomTask、tasktouchOff、checkTaskAdd）都是
/// [{type, taskcode, process, totalProcess, order}]（type "0" 为主线），活跃度回包为 TaskVo.CloneActive 的格式
/// </summary>
public class TaskManager
{
    private static TaskManager manager;

    public static TaskManager SP
    {
        get
        {
            if (manager == null)
            {
                manager = new TaskManager();
            }
            return manager;
        }
    }

    /// <summary>任务数据已回来</summary>
    public bool databack = false;
    /// <summary>当前主线是引导任务（13~28）且引导未被跳过</summary>
    public bool NeedGuid = false;
    /// <summary>引导任务已全部完成（或被跳过）</summary>
    public bool isGuideOver = false;
    /// <summary>引导当前步骤已完成，可以领取主线任务</summary>
    public bool NowGuidComplete = false;
    public bool needOpenDirect = false;
    public bool needGoStep = false;
    public bool isFromLevelOnTask = false;
    public bool isbreak = false;
    public bool isFirstRequest = false;
    /// <summary>任务界面打开时显示主线页（false 为随机页，只用一次）</summary>
    public bool showMain = true;
    /// <summary>可以在建筑上放一个随机任务泡泡</summary>
    public bool ShouldCreate = false;
    /// <summary>登录后首次任务数据决定的界面：1 引导（遮罩+任务界面），2 有可领任务（任务界面），3 不显示；WorldCs 处理后置 10</summary>
    public int shouldShowTaskUI = 0;
    /// <summary>等级引导（GuidState），值为触发等级</summary>
    public int Guidstate = 0;
    /// <summary>randomTask 请求的 isAll</summary>
    public int isall = 0;
    public int useProType = 1;

    /// <summary>
    /// Set by requestTask and cleared by the next onRequestTask, so only that reply sets
    /// shouldShowTaskUI.
    /// </summary>
    private bool isLoginRequest = false;

    /// <summary>
    /// 请求全部任务；isLogin 为 true 时回包决定 shouldShowTaskUI
    /// </summary>
    public void requestTask(bool isClick, bool isLogin)
    {
        isLoginRequest = isLogin;
        SendTaskMsg("BehaviorAction.queryTaskByType", null, null, isClick);
    }

    /// <summary>
    /// 领取任务奖励：isMain 为主线，否则为第 index 个随机任务
    /// </summary>
    public void complateTask(bool isMain, int index)
    {
        // index is zero-based here, unlike the id used by JudgeIsCompelet.
        TaskItems task = isMain ? CacheManager.SP.taskVo.mainTask : CacheManager.SP.taskVo.rndTask[index];
        // The code is sent as a string value.
        SendTaskMsg("BehaviorAction.taskComplete", "taskcode", string.Empty + task.taskcode, true);
    }

    /// <summary>
    /// 领取第 box 个活跃度宝箱（1~5）
    /// </summary>
    public void receiveBox(int box)
    {
        SendTaskMsg("BehaviorAction.receiveBox", "box", string.Empty + box, true);
    }

    private void SendTaskMsg(string cmd, string key, string value, bool isClick)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        // A null key sends only ucode, as queryTaskByType does.
        if (key != null)
        {
            writer.WritePropertyName(key);
            writer.Write(value);
        }
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmd, sb.ToString(), isClick, false, string.Empty);
    }

    /// <summary>
    /// 允许再放一个随机任务泡泡（all 为 true 时请求全部刷新），在主场景时立即放置
    /// </summary>
    public void CreateRandomTask(bool all)
    {
        // Without all, no new bubble is allowed once three random tasks exist; all ignores this
        // cap.
        if (!all && CacheManager.SP.taskVo.rndTask.Count >= 3)
        {
            return;
        }
        isall = all ? 1 : 0;
        ShouldCreate = true;
        // Outside World2DScene, only the flag and isall are set.
        if (Application.loadedLevelName == "World2DScene")
        {
            WorldCs world = UnityEngine.Object.FindObjectOfType(typeof(WorldCs)) as WorldCs;
            if (world != null)
            {
                world.CreateRandomPOP();
            }
        }
    }

    /// <summary>
    /// 任务进度事件：style 为任务类型，num 为增加量，goal 为目标（产品/建筑/关卡编号），value 为达到的值（星级、评价）
    /// 符合的未完成任务把新进度发给服务器（addTaskProcess 回包更新 TaskVo）
    /// </summary>
    public void addTaskProcess(int style, string num, string goal, string value)
    {
        TaskVo vo = CacheManager.SP.taskVo;
        // index -1 means there is no main task, so only random tasks are checked.
        if (vo.index != -1)
        {
            AddProcess(vo.mainTask, style, num, goal, value);
        }
        for (int i = 0; i < vo.rndTask.Count; i++)
        {
            AddProcess(vo.rndTask[i], style, num, goal, value);
        }
    }

    private void AddProcess(TaskItems task, int style, string num, string goal, string value)
    {
        // A process of -2 skips the task here and also turns NeedGuid off in ReadTasks.
        if (task.isOver == 1 || task.taskType != style || task.process == "-2" || !CacheManager.taskConfigMap.ContainsKey(task.taskcode))
        {
            return;
        }
        TaskConfig config = CacheManager.taskConfigMap[task.taskcode];
        // Type 11 skips the target check because goal carries the value reached; an empty goal
        // matches any target.
        if (style != 11 && goal != string.Empty && config.cause[0] != goal)
        {
            return;
        }
        // Negative stored progress counts as 0, so -1 plus num 3 gives 3.
        int old = Mathf.Max(0, int.Parse(task.process));
        int process;
        if (style == 10)
        {
            // 关卡评价达到要求（cause[1] 为 SS/S/A/B）记 1
            process = int.Parse(value) >= int.Parse(TaskVo.ChangeGradeToInt(config.cause[1])) ? 1 : old;
        }
        else if (style == 11)
        {
            // Type 11 takes goal as an absolute value: goal 12 sets progress 12.
            process = int.Parse(goal);
        }
        else if (style == 8)
        {
            // Type 8 likewise takes value as an absolute value.
            process = int.Parse(value);
        }
        else if (num != string.Empty)
        {
            // Other types count up: old 4 and num 3 give 7; with no num, progress rises by 1.
            process = old + int.Parse(num);
        }
        else
        {
            process = old + 1;
        }
        // Only increases are sent, so a lower absolute value or an unmet grade sends nothing.
        if (process > old)
        {
            HttpSendManager.SP.addTaskProcess(task.taskcode, string.Empty + process);
        }
    }

    /// <summary>
    /// id 为 0 且 kind 为 0 时判断主线，否则判断第 id 个（从 1 起）随机任务
    /// </summary>
    public bool JudgeIsCompelet(int id, int kind = 1)
    {
        // With kind 0, id is ignored; for random tasks, id 1 is rndTask[0], and an out-of-range id
        // gives false.
        TaskVo vo = CacheManager.SP.taskVo;
        if (kind == 0)
        {
            return vo.index != -1 && vo.mainTask.isOver == 1;
        }
        return id >= 1 && id <= vo.rndTask.Count && vo.rndTask[id - 1].isOver == 1;
    }

    public int GetCompleteTaskCount()
    {
        TaskVo vo = CacheManager.SP.taskVo;
        // A finished main task counts as one, then each finished random task adds one; for
        // example, main done plus 2 of 3 random tasks done gives 3.
        int count = JudgeIsCompelet(0, 0) ? 1 : 0;
        for (int i = 1; i <= vo.rndTask.Count; i++)
        {
            if (JudgeIsCompelet(i))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 有未完成的关卡任务（类型 9、10）
    /// </summary>
    public bool GetHaveBattleTask()
    {
        TaskVo vo = CacheManager.SP.taskVo;
        // The main task is checked only when one exists (index not -1).
        if (vo.index != -1 && vo.mainTask.isOver != 1 && (vo.mainTask.taskType == 9 || vo.mainTask.taskType == 10))
        {
            return true;
        }
        foreach (TaskItems task in vo.rndTask)
        {
            if (task.isOver != 1 && (task.taskType == 9 || task.taskType == 10))
            {
                return true;
            }
        }
        return false;
    }

    //
    // 回包
    //
    public void onRequestTask(JsonData jsonData)
    {
        // ReadTasks runs first, so NeedGuid and the completion count reflect this reply.
        ReadTasks(jsonData);
        databack = true;
        if (isLoginRequest)
        {
            isLoginRequest = false;
            // The guide takes priority: the value is 1 even when tasks are claimable, then 2 when
            // any are, otherwise 3.
            if (NeedGuid)
            {
                shouldShowTaskUI = 1;
            }
            else if (GetCompleteTaskCount() > 0)
            {
                shouldShowTaskUI = 2;
            }
            else
            {
                shouldShowTaskUI = 3;
            }
        }
    }

    public void onTaskComplate(JsonData jsonData)
    {
        // After a claim, role data is refreshed and one more random bubble is allowed, subject to
        // the three-task cap.
        ReadTasks(jsonData);
        HttpSendManager.SP.getRoleExp();
        CreateRandomTask(false);
    }

    public void onTasktouchOff(JsonData jsonData)
    {
        ReadTasks(jsonData);
    }

    public void CheckTaskAdd(JsonData jsonData)
    {
        ReadTasks(jsonData);
    }

    /// <summary>
    /// 随机任务泡泡领到新任务：刷新后打开任务界面的随机页
    /// </summary>
    public void RandomTask(JsonData jsonData)
    {
        ReadTasks(jsonData);
        showMain = false;
        UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
    }

    public void onQueryTaskActive(JsonData jsonData)
    {
        // A literal "null" reply leaves the active data unchanged.
        if (jsonData.ToString() != "null")
        {
            TaskVo.CloneActive(jsonData, CacheManager.SP.taskVo);
        }
    }

    public void onAddTaskActive(JsonData jsonData)
    {
        onQueryTaskActive(jsonData);
    }

    /// <summary>
    /// 宝箱领取结果：成功时显示获得的物品（cacheMem.rescourceCode 为所点宝箱的奖励），失败时恢复宝箱可点
    /// </summary>
    public void onReceiveBox(JsonData jsonData)
    {
        // Looked up before the check so both branches can use it; the window may not exist, hence
        // the null checks.
        RewardActive rewardActive = UI_2DManagerCs.SP.getUICs(RewardActive.NAME) as RewardActive;
        if (jsonData.ToString() != "null")
        {
            TaskVo.CloneActive(jsonData, CacheManager.SP.taskVo);
            if (rewardActive != null)
            {
                rewardActive.setShow(cacheMem.rescourceCode);
            }
            HttpSendManager.SP.getRoleExp();
        }
        else if (rewardActive != null)
        {
            rewardActive.reset();
        }
    }

    /// <summary>
    /// 用任务列表替换缓存中的任务，并刷新引导状态、主界面角标和打开着的任务界面
    /// </summary>
    private void ReadTasks(JsonData jsonData)
    {
        // Anything other than an array leaves the cache untouched.
        if (jsonData.ToString() == "null" || !jsonData.IsArray)
        {
            return;
        }
        TaskVo vo = CacheManager.SP.taskVo;
        // The main code is zeroed before Clone, so a reply without a main task leaves 0 and index
        // becomes -1 below.
        int oldMain = vo.mainTask.taskcode;
        vo.mainTask.taskcode = 0;
        vo.rndTask.Clear();
        TaskVo.Clone(jsonData, vo);
        // A newly arrived guide task (13 to 28) starts unfinished whatever the reply said; the
        // same code arriving again keeps the state from the reply.
        if (vo.mainTask.taskcode != oldMain && vo.mainTask.taskcode >= 13 && vo.mainTask.taskcode <= 28)
        {
            vo.mainTask.isOver = 0;
        }
        // index 0 means a main task exists; -1 means there is none.
        vo.index = vo.mainTask.taskcode > 0 ? 0 : -1;

        // Guide codes 13 to 28 map to guide ids 1 to 16 through taskcode - 12 in
        // NewbieGuideManager.GuideNext.
        NeedGuid = vo.mainTask.taskcode >= 13 && vo.mainTask.taskcode <= 28 && vo.mainTask.process != "-2";
        isGuideOver = !NeedGuid;

        MainCs mainCs = UI_2DManagerCs.SP.getUICs(MainCs.NAME) as MainCs;
        if (mainCs != null)
        {
            // Badge 3 shows when any task is claimable, and badge 4 when a stage task is open.
            mainCs.SetpopScale(3, GetCompleteTaskCount() > 0);
            mainCs.SetpopScale(4, GetHaveBattleTask());
        }
        TaskUI taskUI = UI_2DManagerCs.SP.getUICs(TaskUI.NAME) as TaskUI;
        // Only the pages that are active in an open task window are redrawn.
        if (taskUI != null && taskUI.gameObject.activeSelf)
        {
            if (taskUI.mainTask.gameObject.activeSelf)
            {
                taskUI.mainTask.StartINI();
            }
            if (taskUI.ranTask.gameObject.activeSelf)
            {
                taskUI.ranTask.updateRndTask();
            }
        }
    }
}
