/*
 * Shows a reward preview for the reward code held in cacheMem.rescourceCode. On the first enable
 * it finds the close button and detail label, clones the hidden template item six times under a
 * grid parent, wires the close button, and fills the text and icons, all guarded by initFlag.
 * setLabel picks the message from localized strings by code, and setValueDetail turns the reward
 * config's dragons, edragons, items, DNA, equipment and diamond amounts into icon entries in that
 * order. Closing resets RewardActive if it exists, hides the popup and destroys its GameObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class popForIcons : UIBaiscCs
{
    //初始化必须参数
    public static string NAME = "popForIcons";
    //初始化标记
    private int initFlag = 0;
    //初始化必须UI
    public UIButton close;
    public UILabel detail;
    public Transform paren;
    public PageItemCs pa;
    /// <summary>
    /// Clones of pa, in display order; FindIni empties the list and refills it.
    /// </summary>
    public List<PageItemCs> Icons;
    //初始化侦听
    private void OnEnable()
    {
        Ini();
    }
    private void Ini()
    {
        //仅仅初始化一次
        if (initFlag == 0)
        {
            FindIni();
            SetListen();
            setvalue();
            initFlag = 1;
        }
    }
    //寻找UI并初始化
    private void FindIni()
    {
        // Clearing first means the count check below always passes, so each FindIni call makes six
        // new clones.
        Icons.Clear();
        // The close button is found by a scene path built from this object's name, while detail is
        // searched under this transform.
        close = GameObject.Find(base.name + "/Close").GetComponentInChildren<UIButton>();
        detail = transform.Find("detail").GetComponentInChildren<UILabel>();
        // The template is active while it is cloned, so the clones start active; it is then
        // deactivated so that only the clones show.
        pa.gameObject.SetActive(true);
        if (Icons.Count == 0)
        {
            for (int i = 0; i < 6; i++)
            {
                PageItemCs pageItem = Instantiate(pa) as PageItemCs;
                // Each clone is parented to paren and given paren's local scale.
                pageItem.transform.parent = paren;
                pageItem.transform.localScale = paren.localScale;
                Icons.Add(pageItem);
            }
        }
        paren.GetComponent<UIGrid>().ConstrainWithinPanel();
        pa.gameObject.SetActive(false);

    }
    //添加侦听
    private void SetListen()
    {
        UIEventListener.Get(close.gameObject).onClick = OnClik;
    }
    private void setListenList()
    {
        foreach (PageItemCs p in Icons)
        {
            UIEventListener.Get(p.gameObject).onClick = OnClik;
        }
    }
    //侦听点击
    private void OnClik(GameObject obj)
    {
        // Only the close button is wired to this handler.
        if (obj == close.gameObject)
        {
            if (GameAppCs.SP.Ui2dManager.getUICs(RewardActive.NAME) != null)
            {
                (GameAppCs.SP.Ui2dManager.getUICs(RewardActive.NAME) as RewardActive).reset();
            }
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            // The GameObject is destroyed after hiding, so the next opening uses a new instance
            // and runs initialization again.
            Destroy(this.gameObject);
        }
    }
    //设置内容
    private void setvalue()
    {
        Debug.Log("rescourceCode           " + cacheMem.rescourceCode);
        // Code 0 shows the generic text and hides all icons. A nonzero code whose config is null
        // shows the generic text but leaves the icons as cloned.
        if (cacheMem.rescourceCode != 0)
        {
            RewardConfig ct = CacheManager.rewardConfigMap[cacheMem.rescourceCode];
            Debug.Log("RewardConfig           " + ct);
            if (ct != null)
            {
                setValueDetail(ct);
                setLabel(cacheMem.rescourceCode);
            }
            else
            {
                setLabel(); Debug.Log(ct);
            }
        }
        else
        {
            setLabel(); setDisable();
        }
    }
    //设置提示
    private void setLabel(int val = 0)
    {
        // All five localized strings are looked up each time, by the language prefix plus a fixed
        // id, whatever the value.
        string fn = GameAppCs.SP.GetLocalizeStr();
        string first = CacheManager.languageConfigMap[fn + "5247"].Desc;
        string second = CacheManager.languageConfigMap[fn + "5248"].Desc;
        string third = CacheManager.languageConfigMap[fn + "5249"].Desc;
        string lvline = CacheManager.languageConfigMap[fn + "5391"].Desc;
        string warrmap = CacheManager.languageConfigMap[fn + "5392"].Desc;
        // Example: val 1002 gives lvline + "60" + warrmap, and 5001 gives first + "[097DEE]B[-]" +
        // second, where the bracket codes are NGUI colour markup. Values not listed leave the
        // label unchanged.
        switch (val)
        {
            case 0: detail.text = third; break;
            case 1000: detail.text = lvline + "20" + warrmap; break;
            case 1001: detail.text = lvline + "40" + warrmap; break;
            case 1002: detail.text = lvline + "60" + warrmap; break;
            case 1003: detail.text = lvline + "80" + warrmap; break;
            case 1004: detail.text = lvline + "100" + warrmap; break;
            case 5000: detail.text = first + "[6EED0A]C[-]" + second; break;
            case 5001: detail.text = first + "[097DEE]B[-]" + second; break;
            case 5002: detail.text = first + "[FF4DD5]A[-]" + second; break;
            case 5003: detail.text = first + "[FEF90A]S[-]" + second; break;
            case 5004: detail.text = first + "[FEF90A]SS[-]" + second; break;
            case 5005: detail.text = first + "[FEF90A]SSS[-]" + second; break;
            default: break;
        }
    }
    //隐藏道具
    private void setDisable()
    {
        foreach (PageItemCs p in Icons)
        {
            p.gameObject.SetActive(false);
        }

    }
    private void setValueDetail(RewardConfig config)
    {
        // Nothing is changed when there are no icons or no config.
        if (Icons.Count > 0 && config != null)
        {
            // atlist keeps the display order, while dict maps each key, such as "dragons0" or
            // "Diamond", to its entry. The index suffix keeps the keys unique, so dict.Add never
            // meets a duplicate.
            List<string> atlist = new List<string>();
            atlist.Clear();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Clear();

            Debug.Log("count--reward" + CacheManager.rewardConfigMap.Count);

            if (config.dragons != null && config.dragons.Count != 0)
            {
                for (int i = 0; i < config.dragons.Count; i++)
                {
                    RewardItem ri = config.dragons[i] as RewardItem;
                    atlist.Add("dragons" + i);
                    dict.Add("dragons" + i, ri);
                }
            }
            if (config.edragons != null && config.edragons.Count != 0)
            {
                for (int i = 0; i < config.edragons.Count; i++)
                {
                    RewardItem ri = config.edragons[i] as RewardItem;
                    atlist.Add("edragons" + i);
                    dict.Add("edragons" + i, ri);
                }
            }
            if (config.items != null && config.items.Count != 0)
            {
                for (int i = 0; i < config.items.Count; i++)
                {
                    RewardItem ri = config.items[i] as RewardItem;
                    atlist.Add("items" + i);
                    dict.Add("items" + i, ri);
                }
            }
            if (config.dna != null && config.dna.Count != 0)
            {
                for (int i = 0; i < config.dna.Count; i++)
                {
                    DNAItem di = config.dna[i] as DNAItem;
                    atlist.Add("dna" + i);
                    dict.Add("dna" + i, di);
                }
            }
            if (config.equips != null && config.equips.Count != 0)
            {
                for (int i = 0; i < config.equips.Count; i++)
                {
                    RewardItem ri = config.equips[i] as RewardItem;
                    atlist.Add("equip" + i);
                    dict.Add("equip" + i, ri);
                }
            }
            // Each diamond kind adds one entry, and only when its amount is positive.
            if (config.Diamond > 0)
            {
                atlist.Add("Diamond");
                dict.Add("Diamond", config.Diamond);
            }
            if (config.UnDiamond > 0)
            {
                atlist.Add("UnDiamond");
                dict.Add("UnDiamond", config.UnDiamond);
            }

            // Icon i shows entry i. Example: two dragons and Diamond 50 give the keys dragons0,
            // dragons1 and Diamond; icons 0 and 1 show the dragons, icon 2 shows "*50", and icons
            // 3 to 5 are hidden. Entries past the sixth are not shown.
            for (int i = 0; i < Icons.Count; i++)
            {
                if (i < Icons.Count && i < atlist.Count && atlist.Count > 0)
                {
                    UILabel labl = Icons[i].transform.Find("Label_Num").GetComponent<UILabel>();
                    string key = atlist[i];
                    object c = dict[key];
                    // Each section compares the key with every index of its list to find a match.
                    // The Type set on the icon selects how InitLoad treats the Data it is given.
                    if (config.dragons != null)
                    {
                        for (int j = 0; j < config.dragons.Count; j++)
                        {
                            if (key == "dragons" + j)
                            {
                                int id = (c as RewardItem).id;
                                BattledragonVo bvo = new BattledragonVo();
                                bvo.Config = CacheManager.battleDragonConfigMap[id];
                                Icons[i].Type = 1; Icons[i].Data = bvo; Icons[i].InitLoad();
                                labl.text = "*" + (c as RewardItem).num.ToString();
                            }
                        }
                    }
                    if (config.edragons != null)
                    {
                        for (int j = 0; j < config.edragons.Count; j++)
                        {
                            if (key == "edragons" + j)
                            {
                                int id = (c as RewardItem).id;
                                EcondragonVo ebvo = new EcondragonVo();
                                ebvo.Config = CacheManager.tradeDragonConfigMap[id];
                                Icons[i].Type = 0; Icons[i].Data = ebvo; Icons[i].InitLoad();
                                labl.text = "*" + (c as RewardItem).num.ToString();
                            }
                        }
                    }
                    if (config.items != null)
                    {
                        for (int j = 0; j < config.items.Count; j++)
                        {
                            if (key == "items" + j)
                            {
                                int id = (c as RewardItem).id;
                                PropConfig prop = CacheManager.propConfigMap[id];
                                Icons[i].Type = 5; Icons[i].Data = prop; Icons[i].InitLoad();
                                labl.text = "*" + (c as RewardItem).num.ToString();
                            }
                        }
                    }
                    if (config.dna != null)
                    {
                        for (int j = 0; j < config.dna.Count; j++)
                        {
                            if (key == "dna" + j)
                            {
                                int id = (c as DNAItem).id;
                                int[] dnas = new int[2];
                                dnas[0] = id;
                                string qua = (c as DNAItem).que;
                                // DNA quality letters s, a, b and c map to 1 to 4; any other
                                // letter leaves the second slot at 0.
                                if (qua == "s")
                                {
                                    dnas[1] = 1;
                                }
                                else if (qua == "a")
                                {
                                    dnas[1] = 2;
                                }
                                else if (qua == "b")
                                {
                                    dnas[1] = 3;
                                }
                                else if (qua == "c")
                                {
                                    dnas[1] = 4;
                                }
                                Icons[i].Type = 2; Icons[i].Data = dnas; Icons[i].InitLoad();
                                labl.text = "*" + (c as DNAItem).num.ToString();
                            }
                        }
                    }
                    if (config.equips != null)
                    {
                        for (int j = 0; j < config.equips.Count; j++)
                        {
                            if (key == "equip" + j)
                            {
                                int id = (c as RewardItem).id;
                                EquipVo equip = new EquipVo();
                                equip.Config = CacheManager.equipConfigMap[id];
                                Icons[i].Type = 3; Icons[i].Data = equip; Icons[i].InitLoad();
                                labl.text = "*" + (c as RewardItem).num.ToString();
                            }
                        }
                    }
                    if (config.Diamond > 0 && key == "Diamond")
                    {
                        // Diamond icons get a Type but no Data, and their label shows the amount.
                        Icons[i].Type = 7;
                        Icons[i].InitLoad();
                        labl.text = "*" + config.Diamond;
                    }
                    if (config.UnDiamond > 0 && key == "UnDiamond")
                    {
                        Icons[i].Type = 8;
                        Icons[i].InitLoad();
                        labl.text = "*" + config.UnDiamond;
                    }
                }
                else if (i >= atlist.Count)
                {
                    Icons[i].gameObject.SetActive(false);
                }
            }
        }

    }
    void Update()
    {
    }
}
