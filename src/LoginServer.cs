/*
 * Provides the server selection panel and sets up the default server at login. OnGetServerList
 * reads the "result" array into serverAreaDic and builds the panel when needOpen asks for it. It
 * then either makes the last entry the default server when no RegionCode is saved, or refreshes
 * the saved entry's details; both paths write PlayerPrefs and GameAppCs.SP. Panel items are clones
 * of serverItems1 laid out in two columns and tracked in list so clearItem can destroy them.
 * Confirm copies the item given to setCurrentItems into myServer and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.Collections;

public class LoginServer : UIBaiscCs
{
    private static LoginServer desc_ui;
    [HideInInspector]
    public bool needOpen;
    public GameObject BtnClose;
    public GameObject BtnConfirm;
    public GameObject BtnAccounts;
    public GameObject BtnServers;
    public ServerItems serverItems1;
    public ServerItems serverItems2;
    public ServerItems serverItems3;

    public Transform uiGrid;

    private ServerItems cur_items;

    [HideInInspector]
    public Dictionary<string, LoginServerVo> serverDir = new Dictionary<string, LoginServerVo>();
    [HideInInspector]
    public Dictionary<string,ServerAreaVo>  serverAreaDic = new Dictionary<string,ServerAreaVo>();
    private ServerItems[] items;
    
    /// <summary>
    /// Holds only clones made by the two build methods and never the template items, so clearItem
    /// removes the generated items while the templates survive.
    /// </summary>
    ArrayList list = new ArrayList();
	/// <summary>
	/// Column and row spacing, measured in Start from the template positions: x runs from item 1 to
	/// item 2, and y from item 1 to item 3.
	/// </summary>
	Vector2 itemDistance = new Vector2(0,0);

    public static string NAME = "LoginServer";		//这个项目的名称
    public static LoginServer SP
    {
        get
        {
            return desc_ui;
        }
    }

    public UILabel serverLable;

    /// <summary>
    /// Both build methods place items using itemDistance, so they need Start to have run first;
    /// before that the spacing is zero and items would overlap.
    /// </summary>
    void Start()
    {
		itemDistance.x = serverItems2.transform.localPosition.x - serverItems1.transform.localPosition.x;
		itemDistance.y = serverItems3.transform.localPosition.y - serverItems1.transform.localPosition.y;
        UIEventListener listener_1 = UIEventListener.Get(BtnClose.gameObject);
        listener_1.onClick = OnClickSelectCard;
        UIEventListener listener_2 = UIEventListener.Get(BtnConfirm.gameObject);
        listener_2.onClick = OnClickSelectCard;
        clearItem();
    }

    /// <summary>
    /// Fills the panel title from language entry 10010 when that entry exists; otherwise the label
    /// keeps its current text.
    /// </summary>
    void OnEnable()
    {
        if (CacheManager.languageConfigMap.ContainsKey("10010"))
        {
            serverLable.text = CacheManager.languageConfigMap["10010"].Desc;
        }

    }

    public void setCurrentItems(ServerItems its)
    {
        cur_items = its;
    }

    public ServerItems getCurrentItems()
    {
        return cur_items;
    }

    public void clearItem()
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i] as GameObject);
            }
            list.Clear();
        }
    }

    /// <summary>
    /// Builds items from serverDir with the same layout as UpdateServerPanel, but takes the item
    /// code from LoginServerVo.code.
    /// </summary>
    public void updateServerItems()
    {
        clearItem();
        gameObject.SetActive(true);
        if (serverDir.Count > 0)
        {
            items = new ServerItems[serverDir.Count];
			GameObject grids = uiGrid.gameObject;
            int i = 0;
            foreach (string key in serverDir.Keys)
            {
                LoginServerVo tempVo = serverDir[key];
                if (gameObject.activeSelf)
                {
                    GameObject _obj = Instantiate(serverItems1.gameObject) as GameObject;
                    list.Add(_obj);
                    _obj.transform.parent = grids.transform;
                    _obj.name = _obj.name + "_" + tempVo.name;
                    _obj.transform.localScale = new Vector3(1, 1, 1);
					// Layout trace: item 0 sits on the template. An even index goes under the item
					// two before it by itemDistance.y, and an odd index goes right of the one
					// before it by itemDistance.x. So items 0 and 1 form row one, while 2 sits
					// under 0 and 3 sits right of 2.
					if(i==0)
					{
						_obj.transform.localPosition = (serverItems1.transform).localPosition;
					}
					if(i!=0 && i%2 == 0)
					{
						_obj.transform.localPosition=new Vector3(items[i-2].transform.localPosition.x,items[i-2].transform.localPosition.y+itemDistance.y,0);
					}
					else if(i!=0)
					{
						_obj.transform.localPosition=new Vector3(items[i-1].transform.localPosition.x+itemDistance.x,items[i-1].transform.localPosition.y,0);
					}
                    items[i] = _obj.GetComponent<ServerItems>();
                    items[i].normal_text.text = tempVo.name;
                    items[i].name = tempVo.name;
                    items[i].url = tempVo.url;
                    items[i].code = tempVo.code;
                    UIEventListener listener = UIEventListener.Get(_obj);
                    listener.onClick = ItemFunction;
                    _obj.SetActive(true);
                    i++;
                }
            }
        }
    }

    public void ItemFunction(GameObject gobj)
    {
        PageItemCs _item = gobj.GetComponent<PageItemCs>();
    }
    /// <summary>
    /// Confirm does nothing until setCurrentItems has supplied an item. The name is URL-escaped
    /// before saving, and the server path is then set from the RegionUrl that was just saved.
    /// </summary>
    private void OnClickSelectCard(GameObject obj)
    {
        if (BtnClose.gameObject == obj)
        {
            Debug.Log("关闭选服面板");
            UI_2DManagerCs.SP.HidenUIByName(NAME);
        }
        else if (BtnConfirm.gameObject == obj)
        {
            if (cur_items != null)
            {
                GameAppCs.SP.myServer.name = cur_items.name;
                GameAppCs.SP.myServer.code = cur_items.code;
                GameAppCs.SP.myServer.url = cur_items.url;
                GameAppCs.SP.Ui2dManager.loginCs.ServerAddress.text = CacheManager.languageConfigMap["10000"].Desc + ": " + cur_items.name;
                PlayerPrefs.SetString("RegionName", WWW.EscapeURL(cur_items.name));
                PlayerPrefs.SetString("RegionCode", cur_items.code);
                PlayerPrefs.SetString("RegionUrl", cur_items.url);
                GameAppCs.SP.SetServerPath(PlayerPrefs.GetString("RegionUrl"));
                UI_2DManagerCs.SP.HidenUIByName(NAME);
            }
        }
    }

    /// <summary>
    /// Results that are not an array are ignored. Entries are keyed by id, so a repeated id keeps
    /// the later entry.
    /// </summary>
    public void OnGetServerList(JsonData jsonData)
    {
        JsonData itemJson = jsonData["result"];
        if (itemJson.IsArray)
        {
            serverAreaDic.Clear();
            int tempInt = itemJson.Count;
            for (int i = 0; i < tempInt; i++)
            {
                serverAreaDic[itemJson[i]["id"].ToString()] = ServerAreaVo.Clone(itemJson[i]);
            }
            if (needOpen)
            {
                UpdateServerPanel();

                needOpen = false;
            }
            // On a first run with no saved region, the last array entry becomes the default, so
            // this path expects a non-empty array. Only this path enables the play button's
            // collider.
            if (!PlayerPrefs.HasKey("RegionCode"))
            {
                PlayerPrefs.SetString("RegionName", WWW.EscapeURL(itemJson[itemJson.Count - 1]["areaName"].ToString()));
                PlayerPrefs.SetString("RegionCode", itemJson[itemJson.Count - 1]["id"].ToString());
                PlayerPrefs.SetString("RegionUrl", ServerAreaVo.Clone(itemJson[itemJson.Count - 1]).url);
                // A missing socket field throws from the JsonData indexer. The empty catch keeps
                // any socket values written before the failure, skips the rest, and lets the
                // server setup continue.
                try
                {
                    PlayerPrefs.SetString("SocketIP", itemJson[itemJson.Count - 1]["socketIp"].ToString());
                    PlayerPrefs.SetString("SocketPort", itemJson[itemJson.Count - 1]["socketPort"].ToString());
                    GameAppCs.SP.chatSocketServiceIP = itemJson[itemJson.Count - 1]["socketIp"].ToString();
                    GameAppCs.SP.chatSocketServicePort = itemJson[itemJson.Count - 1]["socketPort"].ToString();
                }
                catch (Exception)
                {

                }

                LoginServerVo temp_vo = new LoginServerVo();
                ServerAreaVo server = ServerAreaVo.Clone(itemJson[itemJson.Count - 1]);
                temp_vo.code = server.id;
                temp_vo.name = server.name;
                temp_vo.url = server.url;
                GameAppCs.SP.myServer = temp_vo;
                GameAppCs.SP.SetServerPath(PlayerPrefs.GetString("RegionUrl"));
                GameAppCs.SP.Ui2dManager.loginCs.PlayeBtn.GetComponent<BoxCollider>().enabled = true;
                GameAppCs.SP.InitGameCheckResources();
            }
            else
            {
                // For a saved region, the loop stops at the first entry with the same id; if no
                // entry matches, nothing changes. When socket prefs already exist, only the stored
                // name, url and socket are refreshed. Otherwise GameAppCs.SP is also loaded from
                // PlayerPrefs and resource checking starts.
                for (int i = 0; i < itemJson.Count; i++)
                {
                    if (PlayerPrefs.GetString("RegionCode") == itemJson[i]["id"].ToString())
                    {
                        if (PlayerPrefs.HasKey("SocketIP") && PlayerPrefs.HasKey("SocketPort"))
                        {
                            Debug.Log("更新PlayerPrefs.........");
                            PlayerPrefs.SetString("RegionName", WWW.EscapeURL(itemJson[i]["areaName"].ToString()));
                            PlayerPrefs.SetString("RegionUrl", ServerAreaVo.Clone(itemJson[i]).url);
                            try
                            {
                                PlayerPrefs.SetString("SocketIP", itemJson[i]["socketIp"].ToString());
                                PlayerPrefs.SetString("SocketPort", itemJson[i]["socketPort"].ToString());
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            Debug.Log("更新PlayerPrefs,并且继续.........");
                            PlayerPrefs.SetString("RegionName", WWW.EscapeURL(itemJson[i]["areaName"].ToString()));
                            PlayerPrefs.SetString("RegionUrl", ServerAreaVo.Clone(itemJson[i]).url);
                            try
                            {
                                PlayerPrefs.SetString("SocketIP", itemJson[i]["socketIp"].ToString());
                                PlayerPrefs.SetString("SocketPort", itemJson[i]["socketPort"].ToString());
                            }
                            catch (Exception)
                            {

                            }
                            GameAppCs.SP.myServer.code = PlayerPrefs.GetString("RegionCode");
                            GameAppCs.SP.myServer.name = PlayerPrefs.GetString("RegionName");
                            GameAppCs.SP.myServer.url = PlayerPrefs.GetString("RegionUrl");
                            GameAppCs.SP.chatSocketServiceIP = PlayerPrefs.GetString("SocketIP");
                            GameAppCs.SP.chatSocketServicePort = PlayerPrefs.GetString("SocketPort");
                            GameAppCs.SP.SetServerPath(PlayerPrefs.GetString("RegionUrl"));
                            GameAppCs.SP.InitGameCheckResources();
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same layout as updateServerItems but reads from serverAreaDic, taking the item code
    /// from ServerAreaVo.id. Within this class it is called only from OnGetServerList, and only
    /// when needOpen is set.
    /// </summary>
    private void UpdateServerPanel()
    {
        clearItem();
        gameObject.SetActive(true);
        if (serverAreaDic.Count > 0)
        {
            items = new ServerItems[serverAreaDic.Count];
            GameObject grids = uiGrid.gameObject;
            int i = 0;
            foreach (string key in serverAreaDic.Keys)
            {
                ServerAreaVo tempVo = serverAreaDic[key];
                if (gameObject.activeSelf)
                {
                    GameObject _obj = Instantiate(serverItems1.gameObject) as GameObject;
                    list.Add(_obj);
                    _obj.transform.parent = grids.transform;
                    _obj.name = _obj.name + "_" + tempVo.name;
                    _obj.transform.localScale = new Vector3(1, 1, 1);
                    if (i == 0)
                    {
                        _obj.transform.localPosition = (serverItems1.transform).localPosition;
                    }
                    if (i != 0 && i % 2 == 0)
                    {
                        _obj.transform.localPosition = new Vector3(items[i - 2].transform.localPosition.x, items[i - 2].transform.localPosition.y + itemDistance.y, 0);
                    }
                    else if (i != 0)
                    {
                        _obj.transform.localPosition = new Vector3(items[i - 1].transform.localPosition.x + itemDistance.x, items[i - 1].transform.localPosition.y, 0);
                    }
                    items[i] = _obj.GetComponent<ServerItems>();
                    items[i].normal_text.text = tempVo.name;
                    items[i].name = tempVo.name;
                    items[i].url = tempVo.url;
                    items[i].code = tempVo.id;

                    UIEventListener listener = UIEventListener.Get(_obj);
                    listener.onClick = ItemFunction;
                    _obj.SetActive(true);
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Only sends the request through HttpSendManager; nothing here waits for the reply or touches
    /// the panel.
    /// </summary>
    public void GetServerList()
    {
        HttpSendManager.SP.GetServerList();
    }
}
