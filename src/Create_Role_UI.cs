/*
 * Handles role creation. Show resets the selection to the first look and fills in a name if the
 * field is empty. Random names come from a local list, each drawn once and removed. Only when that
 * list is empty is a name requested from the server, with user id, role type and language. Confirm
 * trims the name and shows a message if it is empty; otherwise it sends CreateRole with the server
 * code and the chosen type.
 */
using UnityEngine;
using System.Text;
using LitJson;

/// <summary>
/// 创建角色界面：输入/随机名字，选择形象，确定创建
/// </summary>
public class Create_Role_UI : UIBaiscCs
{
    public static string NAME = "Create_Role_UI";

    /// <summary>
    /// 角色名输入框（随机名回包写入）
    /// </summary>
    public UIInput nametex;
    public GameObject BtnRandom;
    public GameObject BtnConfirm;
    /// <summary>
    /// 三个形象，对应roletype 0,1,2
    /// </summary>
    public GameObject BtnRole0;
    public GameObject BtnRole1;
    public GameObject BtnRole2;
    /// <summary>
    /// 选中标记
    /// </summary>
    public GameObject selectMark;

    private int roleType = 0;
    private GameObject[] roleBtns;

    void Awake()
    {
        // Built in Awake so that Start and Show can index it. The array position is the role type
        // sent to the server.
        roleBtns = new GameObject[] { BtnRole0, BtnRole1, BtnRole2 };
    }

    void Start()
    {
        UIEventListener.Get(BtnRandom).onClick = OnClickBtn;
        UIEventListener.Get(BtnConfirm).onClick = OnClickBtn;
        for (int i = 0; i < roleBtns.Length; i++)
        {
            UIEventListener.Get(roleBtns[i]).onClick = OnClickBtn;
        }
    }

    /// <summary>
    /// 打开时默认第一个形象，没有名字时取随机名
    /// </summary>
    public override void Show()
    {
        base.Show();
        SelectRole(0);
        if (string.IsNullOrEmpty(nametex.value))
        {
            RandomName();
        }
    }

    private void SelectRole(int type)
    {
        roleType = type;
        // Copies local positions, so the marker lines up only when it has the same parent as the
        // buttons.
        selectMark.transform.localPosition = roleBtns[type].transform.localPosition;
    }

    /// <summary>
    /// 随机名字：先用本地名单，没有则向服务器请求（回包randomname）
    /// </summary>
    private void RandomName()
    {
        LocalData ld = CacheManager.SP.localData;
        if (ld.rNameList.Count > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so i is always a valid
            // index. Removing the name means repeated clicks never repeat a local name.
            int i = Random.Range(0, ld.rNameList.Count);
            nametex.value = ld.rNameList[i];
            ld.rNameList.RemoveAt(i);
            return;
        }
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId");
        writer.Write(CacheManager.SP.userVo.id);
        writer.WritePropertyName("roletype");
        writer.Write(roleType.ToString());
        writer.WritePropertyName("language");
        writer.Write(FontManager.SP.nowLanguageType.ToString());
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.randomname", sb.ToString(), true, false, string.Empty);
    }

    private void OnClickBtn(GameObject obj)
    {
        if (obj == BtnRandom)
        {
            RandomName();
        }
        else if (obj == BtnConfirm)
        {
            // A null or whitespace-only value becomes empty and is rejected here, so no request is
            // sent.
            string roleName = nametex.value == null ? string.Empty : nametex.value.Trim();
            if (roleName == string.Empty)
            {
                UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "15278"].Desc, true);
                return;
            }
            HttpSendManager.SP.CreateRole(CacheManager.SP.userVo.id, GameAppCs.SP.myServer.code, roleName, roleType.ToString(), FontManager.SP.nowLanguageType.ToString());
        }
        else
        {
            // Any other click is checked against the three look buttons, and the first match
            // selects its type.
            for (int i = 0; i < roleBtns.Length; i++)
            {
                if (obj == roleBtns[i])
                {
                    SelectRole(i);
                    break;
                }
            }
        }
    }
}
