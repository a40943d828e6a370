/*
 * Schedules local notifications through GameAppCs.SP.NotificationMessage, with texts taken from
 * CacheManager.languageConfigMap. RegisterAllNotification requests codes 1 to 4 in turn. Each code
 * decides its own message ids and fire times from fixed day offsets, bubble timers or a time
 * stored in PlayerPrefs.
 */
using UnityEngine;
using System;

public class LocalizationPushManager 
{
    public LocalizationPushManager() { }
	private static LocalizationPushManager manager = new LocalizationPushManager();
    public static LocalizationPushManager SP
    {
		get {
			return manager;
		}
	}
    //注册所有推送
    public void RegisterAllNotification()
    {
        Debug.Log("注册推送");
        SP.RegisterNotification(1);
        SP.RegisterNotification(2);
        SP.RegisterNotification(3);
        SP.RegisterNotification(4);
    }
    //注册推送
    /// <summary>
    /// 类型 1.	废墟变开心果 
    /// 类型 2.	精力饱满 
    /// 类型 3.	靠近地球或有人偷你的地球 
    /// 类型 4.	地球基因树拖拽龙靠近地球
    /// </summary>
    public void RegisterNotification(int _code)
    {
        Debug.Log(1);
        // Code 1 uses ids 1 to 5, code 3 uses id 7 and code 4 uses id 8; code 2 schedules nothing.
        switch (_code)
        {
            case 1:
                
                GameAppCs.SP.NotificationMessage(1, CacheManager.languageConfigMap["10273"].Desc, DateTime.Now.AddDays(1),false);//1 天
                GameAppCs.SP.NotificationMessage(2, CacheManager.languageConfigMap["10273"].Desc, DateTime.Now.AddDays(3),false);//3 天
                GameAppCs.SP.NotificationMessage(3, CacheManager.languageConfigMap["10273"].Desc, DateTime.Now.AddDays(7),false); //1 周
                GameAppCs.SP.NotificationMessage(4, CacheManager.languageConfigMap["10273"].Desc, DateTime.Now.AddDays(15),false);//半 个月
                GameAppCs.SP.NotificationMessage(5, CacheManager.languageConfigMap["10274"].Desc, DateTime.Now.AddDays(30),false);//1 个月
                break;
            case 2:
                break;
            case 3:
                // Requires more than one timer entry. The first entry found with a future overTime
                // decides the outcome, and the loop stops there even when that entry is the dragon
                // stored under "LastDragonId" and so gets no message.
                if (BubbleManager.SP.myTimeDic.Count > 1)
                {
                    DateTime localDate = DateTime.Now;
                    foreach (string _str in BubbleManager.SP.myTimeDic.Keys)
                    {
                        if (DateTime.Compare(BubbleManager.SP.myTimeDic[_str].overTime, localDate) > 0)
                        {

                            if (_str != PlayerPrefs.GetString("LastDragonId"))//最后在水里的龙不发
                            {
                                GameAppCs.SP.NotificationMessage(7,CacheManager.languageConfigMap["10276"].Desc , BubbleManager.SP.myTimeDic[_str].overTime,false);
                            }
                            break;
                        }
                    }
                }
                break;
            case 4:
                if (PlayerPrefs.HasKey("LastDragonTime"))
                {
                    DateTime localDate2 = DateTime.Now;
                    // The stored string is parsed with Convert.ToDateTime, and a notification is
                    // scheduled only if that time is still in the future.
                    DateTime _dateTime = Convert.ToDateTime(PlayerPrefs.GetString("LastDragonTime"));
                    if (DateTime.Compare(_dateTime, localDate2) > 0)
                    {
                        Debug.Log("所有贸易龙冷却完成");
                        GameAppCs.SP.NotificationMessage(8, CacheManager.languageConfigMap["10277"].Desc, _dateTime,false);
                    }

                }
                break;
        }
    }

    public void DeleteNotification(int _code)
    {
    }
}
