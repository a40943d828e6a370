/*
 * Handles a task pop: addTask either opens a follow-up dialog or requests a random task, then
 * destroys this pop.
 */
using UnityEngine;
using System.Collections;

public class TaskPop : MonoBehaviour
{
    public static string NAME = "TaskPop";
    public Camera ca;
	// Use this for initialization
	void OnEnable () {
      
	
	}
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 设置特效
    /// </summary>
    public void addTask() 
    {
        // The object's name picks the action. Any other name sends the random-task request with
        // TaskManager.isall.
        if (this.gameObject.name == "taskPopCreateEvalue")
        {
            showPop();
        }
        else
        {

            HttpSendManager.SP.randomTask(TaskManager.SP.isall);
        }

        // Unity carries out Destroy at the end of the frame, after the dialog or request above has
        // been started.
        Destroy(this.gameObject);

          
    }
    /// <summary>
    /// 显示创建任务位置
    /// </summary>
    private void showPop() 
    {
        var localizeStr = GameAppCs.SP.GetLocalizeStr();
        //ini arrayslist
        ArrayList Para = new ArrayList();
        // Dialog parameters are added in a fixed order: "d", two nulls, the localized title,
        // option and notice, then "CreateEvalue".
        Para.Add("d");
        Para.Add(null);
        Para.Add(null);
        string ttitle = CacheManager.languageConfigMap[localizeStr + "5525"].Desc;
        Para.Add(ttitle);
        string obtion = CacheManager.languageConfigMap[localizeStr + "5526"].Desc;
        string tnotice = CacheManager.languageConfigMap[localizeStr + "5527"].Desc;

        Para.Add(obtion);//selectname
        Para.Add(tnotice);
        Para.Add("CreateEvalue");
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, Para);
    }

}
