/*
 * Sets up the battle scene and serves visual effects during the fight. Start registers this
 * component as FightManager's battleCs and finds the map surfaces and hit overlays. It then picks
 * the entry flow from fromState and the refight and PvP flags. That flow either opens stage
 * selection or plays the intro, sometimes after a warning, before showing the battle UIs and
 * calling StartBattle. During the fight other components call ShowHitEffect, ShakeBg and setLayer
 * on it.
 */
using System;
using System.Collections;
using UnityEngine;

public class BattleCs:MonoBehaviour
{
    private GameObject polySurface6;
    private GameObject polySurface7;

    public GameObject hit_1;
    public GameObject hit_2;
    public GameObject dino_panel;

    private bool shakeing_1 = false;
    private bool shakeing_2 = false;

    bool isShow_1 = false;
    bool isShow_2 = false;
    private GameObject cameraFather;

    private void Start()
    {
        GameAppCs.SP.CameraFor3D.gameObject.SetActive(false);
        // Must be set before other battle code reaches FightManager.SP.battleCs, such as the hit
        // effects and camera shakes.
        FightManager.SP.battleCs = this;
        FightManager.SP.RenderBattle();
        polySurface6 = GameObject.Find("polySurface6");
        polySurface7 = GameObject.Find("polySurface7");
        hit_1 = GameObject.Find("hit_1");
        hit_2 = GameObject.Find("hit_2");
        hit_1.SetActive(false);
        hit_2.SetActive(false);
        GameObject fightObj = GameObject.Find("ZD_01_005");
        Vector2 vec = new Vector2();
        vec.x = fightObj.transform.position.x;
        vec.y = fightObj.transform.position.y;
        // Records the x and y world position of the ZD_01_005 object in FightManager.
        FightManager.SP.vec = vec;

        Debug.LogError(FightManager.SP.fromState+"..............prompt");
        if (FightManager.SP.fromState == 1)//副本战斗进入战斗的标志
        {
            // An x of -1 in PvpBattleValue opens stage selection regardless of the refight and PvP
            // flags.
            if (FightManager.SP.PvpBattleValue.x == -1)
            {
                GameAppCs.SP.Ui2dManager.ShowUIByName2(SelectGkDescCs.NAME, true, 1, false);
            }
            
            else if (!FightManager.SP.isRefight && !FightManager.SP.isPvpBattle)//不是重打
            {
                GameAppCs.SP.Ui2dManager.ShowUIByName2(SelectGkDescCs.NAME, true, 1, false);
            }
        }
        else if (FightManager.SP.fromState == 2)//通过布阵直接进入战斗，不打开选择副本界面
        {
            Debug.Log("调整阵营后，直接开始战斗显示开头动画");
            StartCoroutine(WaitPlayAnim());
        }
        else if (FightManager.SP.fromState == 3)//多人战斗
        {
            ShowTileEffect();
        }

        cameraFather = GameObject.Find("AllBattleCamera");

        // A refight restores every team member to full HP and zero MP and clears the flag. It then
        // resends the start request with the progress, instance id, carbon open and guan code kept
        // in httpCmd.
        if (FightManager.SP.isRefight)
        {
            foreach (var pos in FightManager.SP.Team.Keys)
            {
                FightManager.SP.Team[pos].Hp = FightManager.SP.Team[pos].MaxHp;
                FightManager.SP.Team[pos].Mp = 0;
            }
            FightManager.SP.isRefight = false;

            int progress = FightManager.SP.httpCmd["progress"];
            int instanceId = FightManager.SP.httpCmd["instanceid"];
            int carbonOpen = FightManager.SP.httpCmd["carbonopen"];
            int guancode = FightManager.SP.httpCmd["guancode"];
            HttpSendManager.SP.SendStartBattle(progress, instanceId, carbonOpen, guancode);

            UI_2DManagerCs.SP.ShowUIByName2(BattleControlUICs.NAME, false, 4, false);
            UI_2DManagerCs.SP.ShowUIByName2(BattleUICs.NAME, false, 4, false);
        }
        // PvP shows the battle UIs at once and fills both HP totals to full; the intro plays only
        // when PvpBattleValue.x is not -1.
        if (FightManager.SP.isPvpBattle)//竞技场
        {
            if (FightManager.SP.PvpBattleValue.x != -1)
            {
                ShowTileEffect();
            }
            FightManager.SP.isPvpBattle = false;
          
            UI_2DManagerCs.SP.ShowUIByName2(BattleControlUICs.NAME, false, 4, false);
            UI_2DManagerCs.SP.ShowUIByName2(BattleUICs.NAME, false, 4, false);

            FightManager.SP.battleUICs.initAllHpEffect();
            FightManager.SP.battleUICs.changeAllHp(1, FightManager.SP.mAllHp, FightManager.SP.mAllHp);
            FightManager.SP.battleUICs.changeAllHp(2, FightManager.SP.eAllHp, FightManager.SP.eAllHp);
        }


        SetMapTexture();
    }

    private IEnumerator WaitPlayAnim()
    {
        yield return new WaitForSeconds(1f);
        ShowTileEffect();
    }
   

    public void ShowTileEffect()
    {
        // Outside the guide, an instance at progress 10 gets a two-second warning before the
        // intro.
        if (!NewbieGuideManager.Instance.isGuide && FightManager.SP.instancevo != null && FightManager.SP.instancevo.progress == 10)
        {
            StartCoroutine(PlayWaring());
        }
        else
        {
            StartCoroutine(PlayeAnim());
        }
    }

    private IEnumerator PlayWaring()
    {
        UI_2DManagerCs.SP.ShowUIByName2(BattleWaringCs.NAME, true, 4, false);
        yield return new WaitForSeconds(2f);
        UI_2DManagerCs.SP.HidenUIByName2(BattleWaringCs.NAME);
        StartCoroutine(PlayeAnim());
    }

    private void CaculateRandEnemy()
    {
        // Range(0, 8) yields 0 to 7; dividing by 3 gives 0 for 0 to 2, 1 for 3 to 5 and 2 for 6
        // and 7.
        int random = UnityEngine.Random.Range(0, 8);
        int randomEnemy = random / 3;
        FightManager.SP.randomEnemy = randomEnemy;
    }

    private IEnumerator PlayeAnim()
    {
        CaculateRandEnemy();        
        UI_2DManagerCs.SP.ShowUIByName2(BattleStartAnimCs.NAME, true, 4, false);
        // Waits 1.95 s for the start animation before showing the battle UIs and starting the
        // fight.
        yield return new WaitForSeconds(1.95f);
        
        UI_2DManagerCs.SP.ShowUIByName2(BattleUICs.NAME, true, 4, false);
        UI_2DManagerCs.SP.ShowUIByName2(BattleControlUICs.NAME, true, 4, false);
       
        FightManager.SP.StartBattle();


    }

    public void setLayer(int type)
    {
        // Type 1 puts polySurface6 on layer 0 and polySurface7 on layer 8; any other type swaps
        // them.
        if (type == 1)
        {
            polySurface6.layer = 0;
            polySurface7.layer = 8;
        }
        else
        {
            polySurface6.layer = 8;
            polySurface7.layer = 0;
        }

    }

    public void ShowSkillHead(string name)
    {
    }

    public void ShowHitEffect(int type, bool isShake = false)
    {
        if (type == 1)
        {
            // The isShow flag ignores repeat requests while the overlay is up; 0.5 s later the
            // overlay is hidden and the flag cleared.
            if (!isShow_1)
            {
                isShow_1 = true;
                hit_1.SetActive(true);
                Invoke("DoLeftHitEffect", 0.5f);
            }

        }
        else
        {
            if (!isShow_2)
            {
                isShow_2 = true;
                hit_2.SetActive(true);
                Invoke("DoRightHitEffect", 0.5f);
            }
        }
    }

    public void ShakeBg(int type)
    {

        
        // Shakes the camera parent with the same amount and duration for either side.
        iTween.ShakePosition(cameraFather, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
    }

    private void shakeOver_1()
    {
        shakeing_1 = false;
    }
    private void shakeOver_2()
    {
        shakeing_2 = false;
    }

    private void DoLeftHitEffect()
    {
        hit_1.SetActive(false);
        isShow_1 = false;
    }
    private void DoRightHitEffect()
    {
        hit_2.SetActive(false);
        isShow_2 = false;
    }

    private void SetMapTexture()
    {

        int random = 0;
        // Non-instance battles pick a texture code from 1 to 4 at random; instance battles use the
        // configured resource code and record it in lastFightMapType.
        if (!FightManager.SP.isBattleDef)
        {
            random = UnityEngine.Random.Range(1, 5);
        }
        else
        {
            random = CacheManager.discoverConfigMap[FightManager.SP.instancevo.instancecode].carbon_resource_code;
            FightManager.SP.lastFightMapType = random;
        }
        MapManager.SP.SetTexture(polySurface6, random);
        MapManager.SP.SetTexture(polySurface7, random);
    }

}
