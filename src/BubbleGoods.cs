/*
 * Drives a goods bubble above a building. Enabling it resets the icon and the fade. GoodsMove
 * plays a rise-and-fall animation through iTween callbacks while the sprite fades out, then
 * reports completion to BubbleManager. OpenBuild finds the building record by id and hands it to
 * FactoryManager. The isMoveOver flag is shared by GoodsMove and BeginRequest, so a new move
 * cannot start until the previous one has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BubbleGoods : UIBaiscCs
{
    public static string NAME = "BubbleGoods";

    public UISprite icon;
    UISprite uiSprite;
    [HideInInspector]
    public int bulidingid;

    bool temp = true;



    bool isMoveOver = true;

    void OnEnable()
    {
        if (uiSprite == null)
        {
            uiSprite = gameObject.GetComponent<UISprite>();
        }
        // The icon is activated before the child search below, because GetComponentsInChildren
        // without includeInactive skips inactive objects.
        icon.gameObject.SetActive(true);
        temp = true;
        uiSprite.alpha = 1f;

        UISprite[] AllUISprit = transform.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < AllUISprit.Length; i++)
        {
            if (AllUISprit[i].atlas == null && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("TradeUIAtlas"))
            {
                AllUISprit[i].atlas = GameAppCs.SP.Ui2dManager.uiMap["TradeUIAtlas"].obj as UIAtlas;
            }
        }


    }

    public void GoodsMove()
    {
        if (isMoveOver)
        {
            isMoveOver = false;
            icon.gameObject.SetActive(false);
			// The oncomplete value names a method on this object that iTween invokes by message,
			// so renaming GoodsMoveDown breaks the chain.
			iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + 1.5f, "time", 0.50f, "easetype", iTween.EaseType.easeInOutCubic, "oncomplete", "GoodsMoveDown"));
        }
    }


    void GoodsMoveDown()
    {
		// Moves back down 1.5 from the raised position, which returns the bubble to its start,
		// then calls BeginRequest by name.
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y-1.5f, "time", 0.50f, "easetype", iTween.EaseType.easeInOutCubic, "oncomplete", "BeginRequest"));
        StartCoroutine(HideIcon());
    }

    IEnumerator HideIcon()
    {
        // Each step lowers alpha by 0.1 every 0.05 s, so a fade from 1 takes about ten steps,
        // roughly the 0.5 s of the descent.
        while (temp)
        {
            yield return new WaitForSeconds(0.05f);
            uiSprite.alpha -= 0.1f;
            if (uiSprite.alpha <= 0f)
            {
                temp = false;
            }
        }
    }

    void BeginRequest()
    {
        isMoveOver = true;
        BubbleManager.SP.RefreshState((int)BubbleEnum.End);
    }

    public void OpenBuild()
    {
        // If no building matches, resourceCode stays 0 and vo is a new empty BuildVo.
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
