/*
 * Shows a building's star level and experience progress bar. When enabled it reads star, exp and
 * building code from FactoryManager.SP.vo, so that vo must already hold the building to display.
 * OpenBuild repeats the lookup used by BubbleGoods and passes the matching building record to
 * FactoryManager.
 */
using UnityEngine;

public class BubbleLV : UIBaiscCs
{
    public static string NAME = "BubbleLV";

    public UISprite[] star;
    public UISprite progress;

    int lv;
    int exp;
    int maxExp;
    int code;
    [HideInInspector]
    public int bulidingid;

    void OnEnable()
    {
        code = FactoryManager.SP.vo.bulidingcode;
        lv = FactoryManager.SP.vo.star;
        exp = FactoryManager.SP.vo.exp;

        ChangeStar(lv);
        ChangeExpProgress(lv, exp);
        UISprite[] AllUISprit = transform.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < AllUISprit.Length; i++)
        {
            if (AllUISprit[i].atlas == null && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("TradeUIAtlas"))
            {
                AllUISprit[i].atlas = GameAppCs.SP.Ui2dManager.uiMap["TradeUIAtlas"].obj as UIAtlas;
            }
        }

    }

    private void ChangeStar(int _i)
    {
        // All stars are hidden first, then the first lv stars are lit, up to four: lv 2 lights
        // star[0] and star[1].
        for (int i = 0; i < star.Length; i++)
        {
            star[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            if (_i > i)
            {
                star[i].gameObject.SetActive(true);
            }
        }
    }

    private void ChangeExpProgress(int _i, int _exp)
    {
        // The bar fills with exp over the threshold for the current level, and the float casts
        // avoid integer division: exp 30 with One_exp 120 gives 0.25 rather than 0. Level 3 is
        // shown full, and any other level leaves fillAmount unchanged.
        switch (_i)
        {
            case 0:
                progress.fillAmount = (float)_exp / (float)CacheManager.buildConfigMap[code].Init_exp;
                break;
            case 1:
                progress.fillAmount = (float)_exp / (float)CacheManager.buildConfigMap[code].One_exp;
                break;
            case 2:
                progress.fillAmount = (float)_exp / (float)CacheManager.buildConfigMap[code].Two_exp;
                break;
            case 3:
                progress.fillAmount = 1f;
                break;
        }
    }
    public void OpenBuild()
    {
        int resourcecode = 0;
        BuildVo buildvo = new BuildVo();
        foreach (int key in CacheManager.SP.worldVo.buildDataMap.Keys)
        {
            if (bulidingid == CacheManager.SP.worldVo.buildDataMap[key].bulidingid)
            {
                resourcecode = CacheManager.SP.worldVo.buildDataMap[key].cgameobjid;
                buildvo = CacheManager.SP.worldVo.buildDataMap[key];
                break;
            }
        }

        FactoryManager.SP.resourceCode = resourcecode;
        FactoryManager.SP.vo = buildvo;
        FactoryManager.SP.ShowBulid(bulidingid);
    }
}
