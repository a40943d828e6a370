/*
 * Applies server replies for the inventory screen to the client cache and UI. The replies cover
 * selling props, equipment and dragons, combining a handbook, and using a prop. Each handler reads
 * a LitJson array by position and changes the CacheManager.SP collections and userVo.Gold. It then
 * builds localized text, shows it through PopDialog, and in most paths ends with FreshPackage.
 * Prop use and handbook combining pass each configured output through GenarateProduct, which
 * dispatches on a one-letter type to helpers that add props, gold or energy while appending text
 * to one shared StringBuilder. The singleton keeps one PackageUsedPropResultData, which UseProp
 * rewrites on every call.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
/// <summary>
/// Singleton reached through SP; the static field initializer creates the only instance, so the
/// private constructor runs once.
/// </summary>
public class PackageManager
{
    private PackageManager() {
        // Allocated once and reused by every UseProp call, so any product slot a later reply does
        // not write keeps the value from an earlier reply.
        usedProp = new PackageUsedPropResultData();
    }

    private static PackageManager manager = new PackageManager();
    public static PackageManager SP {get{return manager;}}

    /// <summary>
    /// Scratch result for UseProp: the used prop id, the count used, and up to five product ids.
    /// </summary>
    PackageUsedPropResultData usedProp;

    #region 背包界面统一刷新
    /// <summary>
    /// 背包界面统一刷新
    /// </summary>
    public void FreshPackage()
    {
        // The as cast yields null when the lookup returns nothing or another type, and then no
        // refresh happens.
        PackageCs_New pkgCs = GameAppCs.SP.Ui2dManager.getUICs(PackageCs_New.NAME) as PackageCs_New;
        if (pkgCs != null)
        {
            pkgCs.FreshItemsPackage();
        }
    }
    #endregion

    #region 弹出提示框 [出售道具或装备成功] 提示框
    /// <summary>
    /// Shows a one-button info dialog. The third ShowUIByName2 argument is picked from
    /// PackageCs_New.explorenumPropUseType: 0 passes 11, 1 passes 14, and both 2 and 3 pass 15. Any
    /// other value sets the dialog data but never opens it.
    /// </summary>
    public void PopDialog(string info)
    {
        // The data must be set before the show call below so the dialog opens with this text.
        PackageInfoDialogCs.SetData(info, PackageInfoDialogCs.DialogType.OnlyOK,null);
        switch (PackageCs_New.explorenumPropUseType)
        {
            case 0:
                GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME, true, 11, true, null);
                break;
            case 1:
                GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME, true, 14, true, null);
                break;
            case 2:
                GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME, true, 15, true, null);
                break;
            case 3:
                GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME, true, 15, true, null);
                break;
          
            default:
                break;
           
        }
        // The flag is reset after each dialog, so a later dialog falls back to case 0 unless a
        // caller sets the flag again first.
        PackageCs_New.explorenumPropUseType = 0;
    }
    #endregion

    #region 响应 S_GoodsSaleSuc 出售道具成功 
    /// <summary>
    /// Handles a single prop sale. jsonData[0] is an object whose "count" is the stack size left
    /// after the sale, not the amount sold, and whose "gold" is the player's new total. Both are
    /// assigned directly rather than added.
    /// </summary>
    public void SellProp(JsonData jsonData)
    {
        JsonData jsonChirdData = jsonData[0];
        int propId = int.Parse(jsonChirdData["propid"].ToString());//出售道具id
        int propNum = int.Parse(jsonChirdData["count"].ToString());//出售道具剩余数量
        int gold = int.Parse(jsonChirdData["gold"].ToString());//当前玩家剩余金币数量

        // A linear scan over the map values by id; pvo is null when the prop is not cached, and
        // then no count change and no dialog happen.
        PropVo pvo = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.id == propId).FirstOrDefault();

        if (pvo != null)
        {
            pvo.num = propNum;
            if (pvo.num == 0)
            {
                // Emptied stacks are taken out so the refreshed package list does not show a
                // zero-count entry.
                CacheManager.SP.worldVo.PropMap.Remove(pvo.id);
            }

            PropConfig pCofing = CacheManager.propConfigMap[pvo.code];
            string codeStr = GameAppCs.SP.GetLocalizeStr();
            // The amount in the message comes from the prop's configured Sale_gold, not from the
            // gold reported by the server.
            string sb_pop_info = string.Format(CacheManager.languageConfigMap[codeStr + "15043"].Desc, pCofing.Sale_gold);
            PopDialog(sb_pop_info);
        }

        // Outside the null check, so gold is synced to the server total even when the prop was not
        // found locally.
        CacheManager.SP.userVo.Gold = gold;//道具销售 金币变化

        this.FreshPackage();
    }
    #endregion
    #region 响应 S_GoodsBatchSaleSuc 批量出售道具成功
    /// <summary>
    /// Batch prop sale: jsonData[0] is the gold earned and jsonData[1] is a list of sold prop ids.
    /// Each id found is removed as a whole entry, whatever its num. If jsonData[1] is not an array,
    /// nothing changes at all: no gold, no dialog and no refresh.
    /// </summary>
    public void SellHandbookAllOne(JsonData jsonData)
    {
        int gold = int.Parse(jsonData[0].ToString());//出售获得金币数量

        if (jsonData[1].IsArray)
        {
            for (int i = 0; i < jsonData[1].Count; i++)
            {
                int int_id = int.Parse(jsonData[1][i].ToString());//出售道具id
                PropVo pvo = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.id == int_id).FirstOrDefault();
                if (pvo != null)
                {
                    CacheManager.SP.worldVo.PropMap.Remove(pvo.id);
                }
            }

            string codeStr = GameAppCs.SP.GetLocalizeStr();
            string sb_pop_info = string.Format(CacheManager.languageConfigMap[codeStr + "15043"].Desc,gold);

            // Added, not assigned, because this reply carries the amount earned rather than a
            // total; for example, 500 held plus 120 earned gives 620.
            CacheManager.SP.userVo.Gold += gold;//道具销售 金币变化
            PopDialog(sb_pop_info);
            FreshPackage();
        }
    }
    #endregion
    #region 响应 S_EquipSaleSuc 出售装备成功
    /// <summary>
    /// Single equipment sale. The detail panel is hidden first. jsonData[1] is turned into an
    /// EquipVo only to read its equipid, which selects the cached item to remove.
    /// </summary>
    public void SellEqup(JsonData jsonData)
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopEquipmentCs.NAME);//隐藏 装备详细界面
           
        EquipVo vo = EquipVo.Clone(jsonData[1]);

        EquipVo equ = CacheManager.SP.worldVo.weaponsGet.Where(o => o.equipid == vo.equipid).FirstOrDefault();
        if (equ != null)
        {
            CacheManager.SP.worldVo.weaponsGet.Remove(equ);

            // Gold is credited locally from the equipment config's sale_gold, because this reply
            // is not read for a gold value. When the item is not cached, gold is unchanged but the
            // package still refreshes.
            EquipConfig eConfig = CacheManager.equipConfigMap[equ.equipcode];
            string codeStr = GameAppCs.SP.GetLocalizeStr();
            string sb_pop_info = string.Format(CacheManager.languageConfigMap[codeStr + "15043"].Desc, eConfig.sale_gold);
            CacheManager.SP.userVo.Gold += (int)eConfig.sale_gold;//道具销售 金币变化
            PopDialog(sb_pop_info);
        }
        
        this.FreshPackage();
    }
    #endregion

    #region 响应 S_EquipBatchSaleSuc 批量出售装备成功
    /// <summary>
    /// Batch equipment sale, shaped like the batch prop sale: [0] is the gold earned and [1] is the
    /// list of equipment ids. There is no IsArray check here, so the gold, dialog and refresh
    /// happen even when no id matches a cached item.
    /// </summary>
    public void SellEqupAllOne(JsonData jsonData)
    {
        int gold = int.Parse(jsonData[0].ToString());//出售获得金币数量
        for (int i = 0; i < jsonData[1].Count; i++)
        {
            int int_id = int.Parse(jsonData[1][i].ToString());//出售装备id
            EquipVo equ = CacheManager.SP.worldVo.weaponsGet.Where(o => o.equipid == int_id).FirstOrDefault();
            if (equ != null)
            {
                CacheManager.SP.worldVo.weaponsGet.Remove(equ);
            }
        }
        string codeStr = GameAppCs.SP.GetLocalizeStr();
        string sb_pop_info = string.Format(CacheManager.languageConfigMap[codeStr + "15043"].Desc, gold);

        CacheManager.SP.userVo.Gold += gold;//道具销售 金币变化
        PopDialog(sb_pop_info);
        FreshPackage();
    }
    #endregion
    #region 响应 S_DragonSaleSuc 出售 new/废弃/删除 精灵成功
    /// <param name="jsonData">jsonData[0] 类型 1废弃精灵 2新精灵； jsonData[1] 精灵id </param>
    public void SellDragon(JsonData jsonData)
    {
        // Both dragon detail panels are hidden before the reply is read. Type "1" removes from
        // ecDragonDataMap. Type "2" removes from dragonDataMap or pkgdragonDataMap, whichever
        // holds the id. Any other type only refreshes the package.
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopDino_BattleCs_New.NAME);//隐藏战斗恐龙详细界面
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopDino_TradeCs.NAME);//隐藏交易恐龙详细界面
        string type = jsonData[0].ToString();
        int dragon_id = int.Parse(jsonData[1].ToString());
        if (type == "1")
        {
            //出售废弃的恐龙
            EcondragonVo ecVo = CacheManager.SP.worldVo.ecDragonDataMap[dragon_id];
            TradeDragonConfig tradeDragon = CacheManager.tradeDragonConfigMap[ecVo.econdragoncode];

            string codeStr = GameAppCs.SP.GetLocalizeStr();
            // The message joins the text for key 15044, the configured quality, and the text for
            // key 15045 formatted with dnaprice.
            string sb_pop_info = CacheManager.languageConfigMap[codeStr + "15044"].Desc + tradeDragon.Quality+string.Format(CacheManager.languageConfigMap[codeStr + "15045"].Desc, tradeDragon.dnaprice);

            PopDialog(sb_pop_info);

           
            // Removal comes after the message is built, because the config lookup above needs the
            // cached entry.
            CacheManager.SP.worldVo.ecDragonDataMap.Remove(dragon_id);

        }
        else if (type == "2")
        {
            //出售新恐龙
            string sb_pop_info = string.Empty;
            // A new dragon can sit in either of two maps; when the id is not in dragonDataMap, it
            // is assumed to be in pkgdragonDataMap.
            if (CacheManager.SP.worldVo.dragonDataMap.Keys.Contains(dragon_id))
            {
                BattledragonVo batVo = CacheManager.SP.worldVo.dragonDataMap[dragon_id];
                BattleDragonConfig battleDragon = CacheManager.battleDragonConfigMap[batVo.battledragoncode];
                string codeStr = GameAppCs.SP.GetLocalizeStr();
                sb_pop_info = CacheManager.languageConfigMap[codeStr + "15044"].Desc + battleDragon.quality + string.Format(CacheManager.languageConfigMap[codeStr + "15045"].Desc, battleDragon.dnaprice);
                CacheManager.SP.worldVo.dragonDataMap.Remove(dragon_id);
            }
            else
            {
                BattledragonVo batVo = CacheManager.SP.worldVo.pkgdragonDataMap[dragon_id];
                BattleDragonConfig battleDragon = CacheManager.battleDragonConfigMap[batVo.battledragoncode];
                string codeStr = GameAppCs.SP.GetLocalizeStr();
                sb_pop_info = CacheManager.languageConfigMap[codeStr + "15044"].Desc + battleDragon.quality + string.Format(CacheManager.languageConfigMap[codeStr + "15045"].Desc, battleDragon.dnaprice);
                CacheManager.SP.worldVo.pkgdragonDataMap.Remove(dragon_id);
            }
            if (sb_pop_info != string.Empty)
            {
                PopDialog(sb_pop_info);
            }
        }
        FreshPackage();
    }
    #endregion
    #region 卡册合成成功
    /// <summary>
    /// Handbook combine. The required material ids and counts are read from the open
    /// PackageHandbookCs screen, so that screen must still exist when the reply arrives. Material
    /// 1's Output1 is generated under the server's new prop id, and then each material's count is
    /// reduced.
    /// </summary>
    public void CombineHandbook(JsonData jsonData)
    {
        int prop_id = int.Parse(jsonData[0].ToString());//合成产出的道具id

        PackageHandbookCs ph = GameAppCs.SP.Ui2dManager.getUICs(PackageHandbookCs.NAME) as PackageHandbookCs;
        string codeStr = GameAppCs.SP.GetLocalizeStr();
        var sb_pop_info = new System.Text.StringBuilder();
        sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15061"].Desc);
        PropVo pvo = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.id == ph.need_material_1_id).FirstOrDefault();
        // Passing null for the item list means this path only builds text; no PageItemCs entries
        // are made.
        this.GenarateProduct(pvo.Config.Output1, prop_id, ref sb_pop_info, null);//生成合成产出

        // Counts drop after the output is generated. Any entry at or below zero is removed.
        pvo.num -= ph.need_material_1_num;
        if (pvo.num <= 0)
        {
            CacheManager.SP.worldVo.PropMap.Remove(pvo.id);
        }

        // A material id of 0 marks an unused slot, which is skipped.
        if (ph.need_material_2_id != 0)
        {
            PropVo pvo2 = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.id == ph.need_material_2_id).FirstOrDefault();
            pvo2.num -= ph.need_material_2_num;
            if (pvo2.num <= 0)
            {
                CacheManager.SP.worldVo.PropMap.Remove(pvo2.id);
            }
        }

        if (ph.need_material_3_id != 0)
        {
            PropVo pvo3 = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.id == ph.need_material_3_id).FirstOrDefault();
            pvo3.num -= ph.need_material_3_num;
            if (pvo3.num <= 0)
            {
                CacheManager.SP.worldVo.PropMap.Remove(pvo3.id);
            }
        }

        // The screen is hidden only after all of its need_material fields have been read.
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackageHandbookCs.NAME);

        // Every output branch ends its text with "、", and cutting the final character drops that
        // trailing separator; for example, "...X * 2、" becomes "...X * 2".
        PopDialog(sb_pop_info.ToString().Substring(0, sb_pop_info.ToString().Length - 1));

        FreshPackage();
    }
    #endregion
    #region 响应 S_PackagePropUse 使用道具成功
    /// <summary>
    /// Prop use. The reply layout is [0] used prop id, [1] count used, then [2] to [6], whose first
    /// element is the server id for Output1 to Output5.
    /// </summary>
    public void UseProp(JsonData jsonData)
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopPropOtherCs.NAME);//隐藏使用道具成功界面

        // These ids are stored in the shared usedProp rather than locals, and product slot n pairs
        // with OutputN+1 below.
        usedProp.usePropID = int.Parse(jsonData[0].ToString());
        usedProp.usePropCount = int.Parse(jsonData[1].ToString());

        if (jsonData[2] != null)
        {
            usedProp.product_propIDs[0] = int.Parse(jsonData[2][0].ToString());
        }

        if (jsonData[3][0] != null)
        {
            usedProp.product_propIDs[1] = int.Parse(jsonData[3][0].ToString());
        }

        if (jsonData[4][0] != null)
        {
            usedProp.product_propIDs[2] = int.Parse(jsonData[4][0].ToString());
        }

        if (jsonData[5][0] != null)
        {
            usedProp.product_propIDs[3] = int.Parse(jsonData[5][0].ToString());
        }

        if (jsonData[6][0] != null)
        {
            usedProp.product_propIDs[4] = int.Parse(jsonData[6][0].ToString());
        }

        // While a newbie guide other than guide 13 is active, guides 9 and 2 have their click step
        // set to 5.
        if (NewbieGuideManager.Instance.isGuide == true && NewbieGuideManager.Instance.newbieGuideID != 13)
        {
            if (NewbieGuideManager.Instance.newbieGuideID == 9)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 5;
            }
            if (NewbieGuideManager.Instance.newbieGuideID == 2)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 5;
            }
        }
       
        string codeStr = GameAppCs.SP.GetLocalizeStr();
        var sb_pop_info = new System.Text.StringBuilder();
        sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15061"].Desc);

        // When the used prop is not cached, only a log line is written: no outputs, no dialog and
        // no refresh.
        PropVo pvo = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.id == usedProp.usePropID).FirstOrDefault();
        if (pvo != null)
        {
            

            // Collects display items for ShowGoodsManager; only "i" and "g" outputs add to it.
            List<PageItemCs> allItems = new List<PageItemCs>();
            //道具使用之后 根据道具配置生成产出
            if (pvo.Config.Output1 != null)
            {
                // Each configured output is generated with the product id from the matching slot;
                // null outputs are skipped.
                this.GenarateProduct(pvo.Config.Output1, usedProp.product_propIDs[0], ref sb_pop_info, allItems);
            }
            if (pvo.Config.Output2 != null)
            {
                this.GenarateProduct(pvo.Config.Output2, usedProp.product_propIDs[1], ref sb_pop_info, allItems);
            }
            if (pvo.Config.Output3 != null)
            {
                this.GenarateProduct(pvo.Config.Output3, usedProp.product_propIDs[2], ref sb_pop_info, allItems);
            }
            if (pvo.Config.Output4 != null)
            {
                this.GenarateProduct(pvo.Config.Output4, usedProp.product_propIDs[3], ref sb_pop_info, allItems);
            }
            if (pvo.Config.Output5 != null)
            {
                this.GenarateProduct(pvo.Config.Output5, usedProp.product_propIDs[4], ref sb_pop_info, allItems);
            }

            // The count drops after the outputs are applied. Removal happens only at exactly zero
            // here, while CombineHandbook removes at zero or below.
            pvo.num -= usedProp.usePropCount;
            if (pvo.num == 0)
            {
                CacheManager.SP.worldVo.PropMap.Remove(pvo.id);



            }
            // For type 1 props, the code at Output1[1] is recorded per user in a comma-separated
            // PlayerPrefs string. For example, "" becomes "101", and then "101,205". The same code
            // is appended again if it is used again.
            if (pvo.Config.Type == 1)//使用了卡册数据 保存已经使用过
            {
                string key = "Handbook_" + CacheManager.SP.userVo.ucode;

                // PlayerPrefs.GetString returns an empty string when the key does not exist, which
                // sends the first use into the branch below.
                string hasIds = PlayerPrefs.GetString(key);

                if (string.IsNullOrEmpty(hasIds))
                {
                    string temp = pvo.Config.Output1[1].ToString();
                    PlayerPrefs.SetString(key, temp);
                }
                else
                {

                    string temp = pvo.Config.Output1[1].ToString();
                    hasIds = hasIds + "," + temp;
                    PlayerPrefs.SetString(key, hasIds);
                }



            }
            // During a guide, neither the dialog nor the goods display is shown, but the package
            // is still refreshed.
            if (!NewbieGuideManager.Instance.isGuide)
            {

                // Types 2 and 4 show the collected item list instead of text, so their energy,
                // buff, DNA and medal outputs are not displayed here.
                if (pvo.Config.Type == 2 || pvo.Config.Type == 4)
                {
                    ShowGoodsManager.SP.SetShowItems(allItems);
                }
                else
                {
                    PopDialog(sb_pop_info.ToString().Substring(0, sb_pop_info.ToString().Length - 1));
                }
            }
           

           
        
            
            FreshPackage();
        }
        else
        {
            Debug.Log("道具不存在！");
        }

    }
    #endregion

    /// <summary>
    /// 使用道具产出生成器
    /// </summary>
    private void GenarateProduct(ArrayList productDescList, int id, ref System.Text.StringBuilder sb_pop_info, List<PageItemCs> allItems)
    {

        // productDescList holds [type, code, amount/time/quality]. id is the server id given to a
        // generated prop. The code is converted to an int to look up the prop config, which stays
        // null when no config matches.
        PackageUsePropOutput output = new PackageUsePropOutput();
        output.id = id;
        output.type = productDescList[0].ToString();
        output.code = productDescList[1].ToString();
        output.cout_or_time_or_quality = productDescList[2].ToString();
 

        PropConfig pConfig = null;
        if (CacheManager.propConfigMap.ContainsKey(Convert.ToInt32(output.code)))
        {
            pConfig = CacheManager.propConfigMap[Convert.ToInt32(output.code)];
        }
        string codeStr = GameAppCs.SP.GetLocalizeStr();
        PageItemCs item = new PageItemCs();
        // Types are compared in lower case, so "I" and "i" take the same branch; an unrecognized
        // type adds nothing.
        switch (output.type.ToLower())
        {
            case "i"://i-道具
                // The prop is merged into PropMap even without a config; the text and the display
                // item are added only when a config is found.
                this.GenarateProp(output);
                if (pConfig != null)
                {
                    sb_pop_info.Append(pConfig.name);
                    sb_pop_info.Append(" * " + output.cout_or_time_or_quality);
                    sb_pop_info.Append("、");
                   
                    if (allItems != null)
                    {
                        // A config-only PropVo is made for display and is not added to PropMap.
                        PropVo pvo = new PropVo();
                        pvo.Config = pConfig;
                        item.objName = pConfig.name;                       
                        item.Data = pvo;
                        item.Type = 5;
                        item.SetItemNum(Convert.ToInt32(output.cout_or_time_or_quality));
                        allItems.Add(item);
                    }
                }
                break;
            case "g"://g-金币
                // The gold is credited before the text is built, so the balance changes even when
                // the reply produces no dialog.
                this.AddGold(output);
                sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15080"].Desc);
                sb_pop_info.Append(" * " +output.cout_or_time_or_quality);
                sb_pop_info.Append("、");
                if (allItems != null)
                {
                    
                    item.objName = CacheManager.languageConfigMap[codeStr + "15080"].Desc;
                    item.Type = 6;
                    item.SetItemNum(Convert.ToInt32(output.cout_or_time_or_quality));
                    allItems.Add(item);
                }
                break;
            case "e"://e-能量
                // Energy changes the user's explore count but adds no display item, so it does not
                // appear in the goods list.
                this.AddEnergy(output);
                sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15095"].Desc);
                sb_pop_info.Append(" + " + output.cout_or_time_or_quality);
                sb_pop_info.Append("、");
                break;
            case "b"://b-增益buff
                this.AddBuff(output);
                // The buff config entry itself is appended, and its text is whatever its ToString
                // returns.
                sb_pop_info.Append(CacheManager.bufferConfigMap[Convert.ToInt32(output.code)]);
                sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15097"].Desc);
                // Seconds are shown as whole minutes using integer division; for example, 3600
                // gives 60 and 90 gives 1.
                sb_pop_info.Append(" * " + Convert.ToInt32(output.cout_or_time_or_quality) / 60);
                sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15096"].Desc);
                sb_pop_info.Append("、");
                break;
            case "d"://d-dna  
                string colorfulStr;
                switch (output.cout_or_time_or_quality.ToUpper())
                {
                    case "C":
                        colorfulStr = " [i]{0}[/i] ";
                        break;
                    case "B":
                        colorfulStr = " [i]{0}[/i] ";
                        break;
                    case "A":
                        colorfulStr = " [i]{0}[/i] ";
                        break;
                    case "S":
                        colorfulStr = " [i]{0}[/i] ";
                        break;
                    default:
                        colorfulStr = " [i]{0}[/i] ";
                        break;
                }
                sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15098"].Desc);
                sb_pop_info.Append(string.Format(colorfulStr, output.cout_or_time_or_quality.ToUpper()));
                sb_pop_info.Append(CacheManager.languageConfigMap[codeStr + "15099"].Desc + " ");
                this.OpenHandbookBattle(output);
                // The identify config gives four slash-separated codes, indexed 0 to 3 for quality
                // C/other, B, A and S. An econdragon_code of "0/0/0/0" selects the battle dragon
                // codes instead of the trade dragon codes.
                IdentifyConfig identifyConfig = CacheManager.identifyConfigMap[Convert.ToInt32(output.code)];

                if (identifyConfig.econdragon_code == "0/0/0/0")
                {
                
                    int battledragoncode = 0;

                    if (output.cout_or_time_or_quality.ToLower() == "s")
                    {
                        // For example, a battledragon_code of "11/12/13/14" with quality "s" gives
                        // 14, and with "a" gives 13.
                        battledragoncode = Convert.ToInt32(identifyConfig.battledragon_code.Split('/')[3]);
                    }
                    else if (output.cout_or_time_or_quality.ToLower() == "a")
                    {
                        battledragoncode = Convert.ToInt32(identifyConfig.battledragon_code.Split('/')[2]);
                    }
                    else if (output.cout_or_time_or_quality.ToLower() == "b")
                    {
                        battledragoncode = Convert.ToInt32(identifyConfig.battledragon_code.Split('/')[1]);
                    }
                    else
                    {
                        battledragoncode = Convert.ToInt32(identifyConfig.battledragon_code.Split('/')[0]);
                    }

                    // A code of 0 names no dragon, so only the separator is appended.
                    if (battledragoncode != 0)
                    {
                        BattleDragonConfig battleDragonConfig = CacheManager.battleDragonConfigMap[battledragoncode];
                        sb_pop_info.Append(battleDragonConfig.dragon_name);
                    }
                  
                    sb_pop_info.Append("、");
                    
                }
                else
                {
                    int ecdragoncode = 0;
                    // Same lookup as identifyConfig, repeated under another name for the trade
                    // dragon path.
                    IdentifyConfig identifyConfig2 = CacheManager.identifyConfigMap[Convert.ToInt32(output.code)];
                    if (output.cout_or_time_or_quality.ToLower() == "s")
                    {
                        ecdragoncode = Convert.ToInt32(identifyConfig2.econdragon_code.Split('/')[3]);
                    }
                    else if (output.cout_or_time_or_quality.ToLower() == "a")
                    {
                        ecdragoncode = Convert.ToInt32(identifyConfig2.econdragon_code.Split('/')[2]);
                    }
                    else if (output.cout_or_time_or_quality.ToLower() == "b")
                    {
                        ecdragoncode = Convert.ToInt32(identifyConfig2.econdragon_code.Split('/')[1]);
                    }
                    else
                    {
                        ecdragoncode = Convert.ToInt32(identifyConfig2.econdragon_code.Split('/')[0]);
                    }

                    if (ecdragoncode != 0)
                    {
                        TradeDragonConfig tradeConfig = CacheManager.tradeDragonConfigMap[ecdragoncode];
                        sb_pop_info.Append(tradeConfig.Name);
                    }
                    sb_pop_info.Append("、");
                }
                
                
                break;
            case "m":
                this.GenarateMedal(output);
                // The medal code is 1-based. (code-1)/6 picks one of eight families and (code-1)%6
                // picks one of six tiers. For example, code 10 gives index 1 and rest 3, which
                // selects key 15107, then key 15101, then "5504". An index above 7 leaves the
                // family text empty.
                int index = (Convert.ToInt32(output.code) - 1) / 6;

                int rest = (Convert.ToInt32(output.code) - 1) % 6;
                string typeInfo = string.Empty;
                string biao = string.Empty;
                // Rests pair up: 0 and 1, 2 and 3, and 4 and 5 each share one label.
                if (rest == 0 || rest == 1)
                {
                    biao = CacheManager.languageConfigMap[codeStr + "15100"].Desc;
                }
                else if (rest == 2 || rest == 3)
                {
                    biao = CacheManager.languageConfigMap[codeStr + "15101"].Desc;
                }
                else if (rest == 4 || rest == 5)
                {
                    biao = CacheManager.languageConfigMap[codeStr + "15102"].Desc;
                }

                switch (index)
                {
                    case 0:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15103"].Desc;
                        break;
                    case 1:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15107"].Desc;
                        break;
                    case 2:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15104"].Desc;
                        break;
                    case 3:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15105"].Desc;
                        break;
                    case 4:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15106"].Desc;
                        break;
                    case 5:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15108"].Desc;
                        break;
                    case 6:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15109"].Desc;
                        break;
                    case 7:
                        typeInfo = CacheManager.languageConfigMap[codeStr + "15110"].Desc;
                        break;
                    default:
                        break;
                }
                sb_pop_info.Append(typeInfo);
                sb_pop_info.Append(biao);
                sb_pop_info.Append(" *");
                // An odd rest selects "5504" and an even rest selects "5505"; these two keys are
                // looked up without the locale prefix.
                if (rest == 1 || rest == 3 || rest == 5)
                {
                    sb_pop_info.Append(CacheManager.languageConfigMap["5504"].Desc);
                }
                else
                {
                    sb_pop_info.Append(CacheManager.languageConfigMap["5505"].Desc);
                }
                sb_pop_info.Append("、");
                // Requests a fresh medal list from the server, since this code changes no local
                // medal data.
                HttpSendManager.SP.SendGetMedalList(false);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 生成器 道具类型 -勋章
    /// </summary>
    private void GenarateMedal(PackageUsePropOutput output) {
        // Only logs; the medal change comes from the server request made in GenarateProduct.
        Debug.Log("勋章使用完毕");
    }

    /// <summary>
    /// 生成器 道具类型 -交易DNA道具
    /// </summary>
    private void OpenHandbookTrade(PackageUsePropOutput output)
    {
    }

    /// <summary>
    /// 生成器 道具类型 -战斗DNA道具
    /// </summary>
    private void OpenHandbookBattle(PackageUsePropOutput output)
    {
    }
    /// <summary>
    /// 生成器 道具类型 -Buff增益
    /// </summary>
    private void AddBuff(PackageUsePropOutput output)
    {
        // Only logs; no buff state is changed by this code.
        Debug.Log("添加完buff");
    }

    /// <summary>
    /// 生成器 道具类型 -能量
    /// </summary>
    private void AddEnergy(PackageUsePropOutput output)
    {
        // Energy is added and then capped at MaxExploreNum; for example, 95 plus 20 with a maximum
        // of 100 gives 100.
        CacheManager.SP.userVo.Explorenum += int.Parse(output.cout_or_time_or_quality);
        if (CacheManager.SP.userVo.Explorenum > CacheManager.SP.userVo.MaxExploreNum)
        {
            CacheManager.SP.userVo.Explorenum = CacheManager.SP.userVo.MaxExploreNum;
        }

        // The map UI is refreshed only if it is loaded, so the new energy shows immediately.
        MapUICs mc = GameAppCs.SP.Ui2dManager.getUICs(MapUICs.NAME) as MapUICs;
        if (mc != null)
        {
            mc.setValue();
        }
    }

    /// <summary>
    /// 生成器 道具类型 -金额
    /// </summary>
    private void AddGold(PackageUsePropOutput output)
    {
        // The parsed amount is added without a cap, unlike energy.
        CacheManager.SP.userVo.Gold += int.Parse(output.cout_or_time_or_quality);
    }
    /// <summary>
    /// 生成器 道具类型 -道具
    /// </summary>
    private void GenarateProp(PackageUsePropOutput output)
    {

        // Matches by the server-assigned id. An existing entry has its count increased; otherwise,
        // a new PropVo built from the output is added under its own id.
        PropVo tempVo = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.id == output.id).FirstOrDefault();
        if (tempVo != null)
        {
            tempVo.num += int.Parse(output.cout_or_time_or_quality);
        }
        else
        {
            PropVo pv = PropVo.Clone(output);
            CacheManager.SP.worldVo.PropMap.Add(pv.id, pv);
        }

    }
    #region 隐藏背包中的弹出界面
    /// <summary>
    /// Hides the seven package pop-up panels named below.
    /// </summary>
    public void HideAllPopView()
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackageHandbookCs.NAME);//合成卡册
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackageInfoDialogCs.NAME);//背包提示
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopDino_BattleCs_New.NAME);//恐龙详情
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopDino_TradeCs.NAME);
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopEquipmentCs.NAME);//装备详情
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopPropOtherCs.NAME);//道具使用成功
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopSellConfirmCs.NAME);//出售二次确认
    }
    #endregion
}

/// <summary>
/// 使用道具获得的对应产出物
/// </summary>
public class PackageUsePropOutput
{
    public int id;          //当DNA,道具等数据存储有资格关联时候，id 属性有用。否则为0

    public string type;//类型
    //i表示道具           道具ID/道具数量
    //b表示转化为Buff   BuffID/时间（单位S）
    //g表示金币         None/金币数量/None
    //d表示DNA         code/品质（C/B/A/S）
    //e 表示转化为能量  None/能量数量/None
    //m表示勋章

    public string code;//类型对应code
    public string cout_or_time_or_quality;//道具/时间durationBuffTime  or  品质数量DNAQuality
}

/// <summary>
/// Holds the parsed ids from the most recent UseProp reply.
/// </summary>
internal class PackageUsedPropResultData
{
    public int usePropID;
    public int usePropCount;
    public int[] product_propIDs;

    public PackageUsedPropResultData() {
        // Five slots, one for each of Output1 to Output5 of a prop config.
        product_propIDs = new int[5];
    }
}
