/*
 * Builds a lookup of newbie-guide dialog configs once, then shows or hides the guide dialog panel
 * for the current guide step. The private constructor fills `_configData` with one
 * `NewbieGuideDescConfig` per step. Each entry starts from `DefaultLeft` or `DefaultRight`, and
 * its `DialogContent` is read from `CacheManager.languageConfigMap` for the current language.
 * `ShowDesc` reads the active guide ID and click number from `NewbieGuideManager.Instance` and
 * turns them into a key. If a config with real text exists for that key, it is handed to
 * `GuiderController` and the panel is shown; otherwise `HideDesc` closes it. All access goes
 * through the single instance exposed by `SP`.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 管理类
/// </summary>
public class NewbieGuideDescriptionManager
{

    /// <summary>
    /// Step configs keyed by guide ID × 100 + step number. For example, guide 6 step 3 is stored
    /// under 603. It is filled only in the constructor and only read afterwards, so adding a step
    /// means adding both a config and a matching `Add` call there.
    /// </summary>
    private Dictionary<int, NewbieGuideDescConfig> _configData;

    /// <summary>
    /// Created by the static field initializer, so the whole table is built the first time the type
    /// is touched. `GameAppCs.SP` and `CacheManager.languageConfigMap` must already be usable at
    /// that moment. If anything in the constructor throws here, the type initializer fails and the
    /// class cannot be used for the rest of the run.
    /// </summary>
    private static NewbieGuideDescriptionManager manager = new NewbieGuideDescriptionManager();

    /// <summary>
    /// Only access point to the instance; the constructor is private, so every caller shares the
    /// one table built at type initialization.
    /// </summary>
    public static NewbieGuideDescriptionManager SP {
        get {
            return manager;
        }
    }

    /// <summary>
    /// Runs once for the process. The language and all dialog texts are resolved here and never
    /// refreshed, so a later language change is not reflected in the stored `DialogContent`
    /// strings.
    /// </summary>
    private NewbieGuideDescriptionManager()
    {
        _configData = new Dictionary<int, NewbieGuideDescConfig>();
        // Read once and prefixed to every text ID below. Concatenating a string with an int
        // appends the number's decimal digits, so a suffix S with 15138 looks up the key "S15138".
        string LanguageSuffix = GameAppCs.SP.GetLocalizeStr();
        #region//任务1: 种子引导
        // Each step follows the same two-line pattern: pick `DefaultLeft` or `DefaultRight` as the
        // starting config, then overwrite only `DialogContent`. The other defaults from the
        // factory are kept as they come.
        NewbieGuideDescConfig config_1_1 = NewbieGuideDescConfig.DefaultLeft();
        config_1_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15138].Desc;

        // Guide 1 has a single step, so only key 101 exists for it. `Dictionary.Add` throws on a
        // key that is already present, which would abort the constructor; every new key must be
        // unused.
        _configData.Add(101, config_1_1);

        // Guide 2 texts run in sequence from 15139 to 15150 for steps 1 to 12. Inserting a step in
        // the middle means shifting either the text IDs or the keys that follow.
        NewbieGuideDescConfig config_2_1 = NewbieGuideDescConfig.DefaultRight();
        config_2_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15139].Desc;

        NewbieGuideDescConfig config_2_2 = NewbieGuideDescConfig.DefaultRight();
        config_2_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15140].Desc;

        NewbieGuideDescConfig config_2_3 = NewbieGuideDescConfig.DefaultRight();
        config_2_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15141].Desc;

        NewbieGuideDescConfig config_2_4 = NewbieGuideDescConfig.DefaultLeft();
        config_2_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15142].Desc;

        NewbieGuideDescConfig config_2_5 = NewbieGuideDescConfig.DefaultLeft();
        config_2_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15143].Desc;

        NewbieGuideDescConfig config_2_6 = NewbieGuideDescConfig.DefaultLeft();
        config_2_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15144].Desc;

        NewbieGuideDescConfig config_2_7 = NewbieGuideDescConfig.DefaultLeft();
        config_2_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15145].Desc;

        NewbieGuideDescConfig config_2_8 = NewbieGuideDescConfig.DefaultRight();
        config_2_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15146].Desc;

        NewbieGuideDescConfig config_2_9 = NewbieGuideDescConfig.DefaultRight();
        config_2_9.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15147].Desc;

        NewbieGuideDescConfig config_2_10 = NewbieGuideDescConfig.DefaultRight();
        config_2_10.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15148].Desc;

        NewbieGuideDescConfig config_2_11 = NewbieGuideDescConfig.DefaultRight();
        config_2_11.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15149].Desc;

        NewbieGuideDescConfig config_2_12 = NewbieGuideDescConfig.DefaultLeft();
        config_2_12.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15150].Desc;

        // Keys 201–212 map guide 2's click numbers 1–12. Worked case: with `newbieGuideID` 2 and
        // `clickNo` 4, `ShowDesc` computes 2 × 100 + 4 = 204 and shows `config_2_4`, which was
        // built from `DefaultLeft`.
        _configData.Add(201, config_2_1);
        _configData.Add(202, config_2_2);
        _configData.Add(203, config_2_3);
        _configData.Add(204, config_2_4);
        _configData.Add(205, config_2_5);
        _configData.Add(206, config_2_6);
        _configData.Add(207, config_2_7);
        _configData.Add(208, config_2_8);
        _configData.Add(209, config_2_9);
        _configData.Add(210, config_2_10);
        _configData.Add(211, config_2_11);
        _configData.Add(212, config_2_12);
        #endregion
        #region//任务1.5: 普通化肥机引导
        // Although the region label says task 1.5, these steps are stored under 3xx keys. They are
        // shown only while `newbieGuideID` is 3.
        NewbieGuideDescConfig config_3_1 = NewbieGuideDescConfig.DefaultLeft();
        config_3_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15151].Desc;

        NewbieGuideDescConfig config_3_2 = NewbieGuideDescConfig.DefaultRight();
        config_3_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15152].Desc;

        NewbieGuideDescConfig config_3_3 = NewbieGuideDescConfig.DefaultRight();
        config_3_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15153].Desc;

        NewbieGuideDescConfig config_3_4 = NewbieGuideDescConfig.DefaultLeft();
        config_3_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15154].Desc;

        NewbieGuideDescConfig config_3_5 = NewbieGuideDescConfig.DefaultRight();
        config_3_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15155].Desc;
        // Guide 3 steps 1–5; any other click number for guide 3 finds no key, so `ShowDesc` hides
        // the panel.
        _configData.Add(301, config_3_1);
        _configData.Add(302, config_3_2);
        _configData.Add(303, config_3_3);
        _configData.Add(304, config_3_4);
        _configData.Add(305, config_3_5);
        #endregion
        #region//任务2: 特殊化肥机引导
        // This region fills two guide IDs: 4 (keys 401–402) and 5 (keys 501–508). The `config_`
        // variable numbers do not follow the keys, so go by the `Add` calls when matching text to
        // a step.
        NewbieGuideDescConfig config_4_1 = NewbieGuideDescConfig.DefaultRight();
        config_4_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15156].Desc;

        NewbieGuideDescConfig config_4_2 = NewbieGuideDescConfig.DefaultRight();
        config_4_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15157].Desc;

        // Guide 4 has only steps 1 and 2 registered; clicks 3 and up in guide 4 fall through to
        // `HideDesc`.
        _configData.Add(401, config_4_1);
        _configData.Add(402, config_4_2);

        // The `config_6_x` variables are registered under guide 5 (keys 501–508), not guide 6.
        NewbieGuideDescConfig config_6_1 = NewbieGuideDescConfig.DefaultRight();
        config_6_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15158].Desc;

        NewbieGuideDescConfig config_6_2 = NewbieGuideDescConfig.DefaultLeft();
        config_6_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15159].Desc;

        NewbieGuideDescConfig config_6_3 = NewbieGuideDescConfig.DefaultLeft();
        config_6_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15160].Desc;

        NewbieGuideDescConfig config_6_4 = NewbieGuideDescConfig.DefaultLeft();
        config_6_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15161].Desc;

        NewbieGuideDescConfig config_6_5 = NewbieGuideDescConfig.DefaultLeft();
        config_6_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15162].Desc;

        NewbieGuideDescConfig config_6_6 = NewbieGuideDescConfig.DefaultLeft();
        config_6_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15163].Desc;

        NewbieGuideDescConfig config_6_7 = NewbieGuideDescConfig.DefaultLeft();
        config_6_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15164].Desc;

        NewbieGuideDescConfig config_6_8 = NewbieGuideDescConfig.DefaultRight();
        config_6_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15165].Desc;

        // Guide 5 steps 1–8; texts 15158–15165 follow the step order one to one.
        _configData.Add(501, config_6_1);
        _configData.Add(502, config_6_2);
        _configData.Add(503, config_6_3);
        _configData.Add(504, config_6_4);
        _configData.Add(505, config_6_5);
        _configData.Add(506, config_6_6);
        _configData.Add(507, config_6_7);
        _configData.Add(508, config_6_8);

        #endregion
        #region//任务3: 收获引导
        // These 14 steps use texts 15166–15179 and are stored under guide 6 (keys 601–614),
        // despite the `config_8_x` variable names.
        NewbieGuideDescConfig config_8_1 = NewbieGuideDescConfig.DefaultLeft();
        config_8_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15166].Desc;

        NewbieGuideDescConfig config_8_2 = NewbieGuideDescConfig.DefaultRight();
        config_8_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15167].Desc;

        NewbieGuideDescConfig config_8_3 = NewbieGuideDescConfig.DefaultRight();
        config_8_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15168].Desc;

        NewbieGuideDescConfig config_8_4 = NewbieGuideDescConfig.DefaultLeft();
        config_8_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15169].Desc;

        NewbieGuideDescConfig config_8_5 = NewbieGuideDescConfig.DefaultLeft();
        config_8_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15170].Desc;

        NewbieGuideDescConfig config_8_6 = NewbieGuideDescConfig.DefaultLeft();
        config_8_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15171].Desc;

        NewbieGuideDescConfig config_8_7 = NewbieGuideDescConfig.DefaultLeft();
        config_8_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15172].Desc;

        NewbieGuideDescConfig config_8_8 = NewbieGuideDescConfig.DefaultLeft();
        config_8_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15173].Desc;

        NewbieGuideDescConfig config_8_9 = NewbieGuideDescConfig.DefaultLeft();
        config_8_9.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15174].Desc;

        NewbieGuideDescConfig config_8_10 = NewbieGuideDescConfig.DefaultLeft();
        config_8_10.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15175].Desc;

        NewbieGuideDescConfig config_8_11 = NewbieGuideDescConfig.DefaultLeft();
        config_8_11.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15176].Desc;

        NewbieGuideDescConfig config_8_12 = NewbieGuideDescConfig.DefaultLeft();
        config_8_12.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15177].Desc;

        NewbieGuideDescConfig config_8_13 = NewbieGuideDescConfig.DefaultRight();
        config_8_13.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15178].Desc;

        NewbieGuideDescConfig config_8_14 = NewbieGuideDescConfig.DefaultRight();
        config_8_14.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15179].Desc;

        // Key 614 is guide 6 step 14 (6 × 100 + 14); the step number stays well below 100, so it
        // cannot reach guide 7's range.
        _configData.Add(601, config_8_1);
        _configData.Add(602, config_8_2);
        _configData.Add(603, config_8_3);
        _configData.Add(604, config_8_4);
        _configData.Add(605, config_8_5);
        _configData.Add(606, config_8_6);
        _configData.Add(607, config_8_7);
        _configData.Add(608, config_8_8);
        _configData.Add(609, config_8_9);
        _configData.Add(610, config_8_10);
        _configData.Add(611, config_8_11);
        _configData.Add(612, config_8_12);
        _configData.Add(613, config_8_13);
        _configData.Add(614, config_8_14);
        #endregion

        #region 任务4: 拓荒引导
        // Stored under guide 7 (keys 701–705) with texts 15180–15184.
        NewbieGuideDescConfig config_10_1 = NewbieGuideDescConfig.DefaultLeft();
        config_10_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15180].Desc;

        NewbieGuideDescConfig config_10_2 = NewbieGuideDescConfig.DefaultRight();
        config_10_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15181].Desc;

        NewbieGuideDescConfig config_10_3 = NewbieGuideDescConfig.DefaultRight();
        config_10_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15182].Desc;

        NewbieGuideDescConfig config_10_4 = NewbieGuideDescConfig.DefaultLeft();
        config_10_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15183].Desc;

        NewbieGuideDescConfig config_10_5 = NewbieGuideDescConfig.DefaultLeft();
        config_10_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15184].Desc;

        // Guide 7 steps 1–5.
        _configData.Add(701, config_10_1);
        _configData.Add(702, config_10_2);
        _configData.Add(703, config_10_3);
        _configData.Add(704, config_10_4);
        _configData.Add(705, config_10_5);
        #endregion

        #region 任务5: 建造作坊引导
        // Stored under guide 8 (keys 801–811); the texts continue the running sequence at 15185.
        NewbieGuideDescConfig config_9_1 = NewbieGuideDescConfig.DefaultLeft();
        config_9_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15185].Desc;

        NewbieGuideDescConfig config_9_2 = NewbieGuideDescConfig.DefaultRight();
        config_9_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15186].Desc;

        NewbieGuideDescConfig config_9_3 = NewbieGuideDescConfig.DefaultLeft();
        config_9_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15187].Desc;

        NewbieGuideDescConfig config_9_4 = NewbieGuideDescConfig.DefaultRight();
        config_9_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15188].Desc;

        NewbieGuideDescConfig config_9_5 = NewbieGuideDescConfig.DefaultLeft();
        config_9_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15189].Desc;

        NewbieGuideDescConfig config_9_6 = NewbieGuideDescConfig.DefaultRight();
        config_9_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15190].Desc;

        NewbieGuideDescConfig config_9_7 = NewbieGuideDescConfig.DefaultRight();
        config_9_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15191].Desc;

        NewbieGuideDescConfig config_9_8 = NewbieGuideDescConfig.DefaultLeft();
        config_9_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15192].Desc;

        NewbieGuideDescConfig config_9_9 = NewbieGuideDescConfig.DefaultRight();
        config_9_9.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15193].Desc;

        NewbieGuideDescConfig config_9_10 = NewbieGuideDescConfig.DefaultRight();
        config_9_10.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15194].Desc;

        NewbieGuideDescConfig config_9_11 = NewbieGuideDescConfig.DefaultRight();
        config_9_11.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15195].Desc;

        // Guide 8 steps 1–11. The left/right choice alternates irregularly, so each step's side
        // has to be read from its own factory call.
        _configData.Add(801, config_9_1);
        _configData.Add(802, config_9_2);
        _configData.Add(803, config_9_3);
        _configData.Add(804, config_9_4);
        _configData.Add(805, config_9_5);
        _configData.Add(806, config_9_6);
        _configData.Add(807, config_9_7);
        _configData.Add(808, config_9_8);
        _configData.Add(809, config_9_9);
        _configData.Add(810, config_9_10);
        _configData.Add(811, config_9_11);

        #endregion

        #region 任务6: 制造马卡龙引导
        // Stored under guide 9 (keys 901–912).
        NewbieGuideDescConfig config_12_1 = NewbieGuideDescConfig.DefaultLeft();
        config_12_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15196].Desc;

        NewbieGuideDescConfig config_12_2 = NewbieGuideDescConfig.DefaultRight();
        config_12_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15197].Desc;

        NewbieGuideDescConfig config_12_3 = NewbieGuideDescConfig.DefaultRight();
        config_12_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15198].Desc;

        NewbieGuideDescConfig config_12_4 = NewbieGuideDescConfig.DefaultLeft();
        config_12_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15199].Desc;

        NewbieGuideDescConfig config_12_5 = NewbieGuideDescConfig.DefaultLeft();
        config_12_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15200].Desc;

        NewbieGuideDescConfig config_12_6 = NewbieGuideDescConfig.DefaultLeft();
        config_12_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15201].Desc;

        NewbieGuideDescConfig config_12_7 = NewbieGuideDescConfig.DefaultRight();
        config_12_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15202].Desc;

        NewbieGuideDescConfig config_12_8 = NewbieGuideDescConfig.DefaultRight();
        config_12_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15203].Desc;

        NewbieGuideDescConfig config_12_9 = NewbieGuideDescConfig.DefaultRight();
        config_12_9.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15203].Desc;

        NewbieGuideDescConfig config_12_10 = NewbieGuideDescConfig.DefaultRight();
        config_12_10.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15205].Desc;

        NewbieGuideDescConfig config_12_11 = NewbieGuideDescConfig.DefaultLeft();
        config_12_11.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15206].Desc;

        NewbieGuideDescConfig config_12_12 = NewbieGuideDescConfig.DefaultLeft();
        config_12_12.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15207].Desc;


        // Guide 9 steps 1–12. As elsewhere, a step number reaching 100 would produce the key of
        // guide 10 step 0, so steps must stay below 100.
        _configData.Add(901, config_12_1);
        _configData.Add(902, config_12_2);
        _configData.Add(903, config_12_3);
        _configData.Add(904, config_12_4);
        _configData.Add(905, config_12_5);
        _configData.Add(906, config_12_6);
        _configData.Add(907, config_12_7);
        _configData.Add(908, config_12_8);
        _configData.Add(909, config_12_9);
        _configData.Add(910, config_12_10);
        _configData.Add(911, config_12_11);
        _configData.Add(912, config_12_12);
        #endregion

        #region 任务7: 摆放房子
        // From guide 10 on, keys have four digits because the guide ID is multiplied by 100. For
        // example, guide 10 step 1 is 1001.
        NewbieGuideDescConfig config_13_1 = NewbieGuideDescConfig.DefaultLeft();
        config_13_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15208].Desc;

        NewbieGuideDescConfig config_13_2 = NewbieGuideDescConfig.DefaultRight();
        config_13_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15209].Desc;

        NewbieGuideDescConfig config_13_3 = NewbieGuideDescConfig.DefaultRight();
        config_13_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15210].Desc;

        NewbieGuideDescConfig config_13_4 = NewbieGuideDescConfig.DefaultLeft();
        config_13_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15211].Desc;

        NewbieGuideDescConfig config_13_5 = NewbieGuideDescConfig.DefaultRight();
        config_13_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15212].Desc;

        NewbieGuideDescConfig config_13_6 = NewbieGuideDescConfig.DefaultRight();
        config_13_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15213].Desc;

        NewbieGuideDescConfig config_13_7 = NewbieGuideDescConfig.DefaultRight();
        config_13_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15214].Desc;

        NewbieGuideDescConfig config_13_8 = NewbieGuideDescConfig.DefaultLeft();
        config_13_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15215].Desc;

        NewbieGuideDescConfig config_13_9 = NewbieGuideDescConfig.DefaultRight();
        config_13_9.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15216].Desc;

        NewbieGuideDescConfig config_13_10 = NewbieGuideDescConfig.DefaultRight();
        config_13_10.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15217].Desc;

        NewbieGuideDescConfig config_13_11 = NewbieGuideDescConfig.DefaultRight();
        config_13_11.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15218].Desc;

        NewbieGuideDescConfig config_13_12 = NewbieGuideDescConfig.DefaultLeft();
        config_13_12.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15219].Desc;

        NewbieGuideDescConfig config_13_13 = NewbieGuideDescConfig.DefaultRight();
        config_13_13.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15220].Desc;

        NewbieGuideDescConfig config_13_14 = NewbieGuideDescConfig.DefaultRight();
        config_13_14.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15221].Desc;

        // Guide 10 steps 1–14; 1014 = 10 × 100 + 14.
        _configData.Add(1001, config_13_1);
        _configData.Add(1002, config_13_2);
        _configData.Add(1003, config_13_3);
        _configData.Add(1004, config_13_4);
        _configData.Add(1005, config_13_5);
        _configData.Add(1006, config_13_6);
        _configData.Add(1007, config_13_7);
        _configData.Add(1008, config_13_8);
        _configData.Add(1009, config_13_9);
        _configData.Add(1010, config_13_10);
        _configData.Add(1011, config_13_11);
        _configData.Add(1012, config_13_12);
        _configData.Add(1013, config_13_13);
        _configData.Add(1014, config_13_14);
        #endregion

        #region 任务8: 拜访
        // Stored under guide 11 (keys 1101–1107).
        NewbieGuideDescConfig config_14_1 = NewbieGuideDescConfig.DefaultLeft();
        config_14_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15222].Desc;

        NewbieGuideDescConfig config_14_2 = NewbieGuideDescConfig.DefaultLeft();
        config_14_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15223].Desc;

        NewbieGuideDescConfig config_14_3 = NewbieGuideDescConfig.DefaultRight();
        config_14_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15224].Desc;

        NewbieGuideDescConfig config_14_4 = NewbieGuideDescConfig.DefaultRight();
        config_14_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15225].Desc;

        NewbieGuideDescConfig config_14_5 = NewbieGuideDescConfig.DefaultRight();
        config_14_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15226].Desc;

        NewbieGuideDescConfig config_14_6 = NewbieGuideDescConfig.DefaultLeft();
        config_14_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15227].Desc;

        NewbieGuideDescConfig config_14_7 = NewbieGuideDescConfig.DefaultRight();
        config_14_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15226].Desc;

        // Guide 11 steps 1–7.
        _configData.Add(1101, config_14_1);
        _configData.Add(1102, config_14_2);
        _configData.Add(1103, config_14_3);
        _configData.Add(1104, config_14_4);
        _configData.Add(1105, config_14_5);
        _configData.Add(1106, config_14_6);
        _configData.Add(1107, config_14_7);
        #endregion

        #region 任务9: 制作香薰
        // Stored under guide 12 (keys 1201–1211). The first five steps all start from
        // `DefaultRight`.
        NewbieGuideDescConfig config_16_1 = NewbieGuideDescConfig.DefaultRight();
        config_16_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15228].Desc;

        NewbieGuideDescConfig config_16_2 = NewbieGuideDescConfig.DefaultRight();
        config_16_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15229].Desc;

        NewbieGuideDescConfig config_16_3 = NewbieGuideDescConfig.DefaultRight();
        config_16_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15230].Desc;

        NewbieGuideDescConfig config_16_4 = NewbieGuideDescConfig.DefaultRight();
        config_16_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15231].Desc;

        NewbieGuideDescConfig config_16_5 = NewbieGuideDescConfig.DefaultRight();
        config_16_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15232].Desc;

        NewbieGuideDescConfig config_16_6 = NewbieGuideDescConfig.DefaultLeft();
        config_16_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15233].Desc;

        NewbieGuideDescConfig config_16_7 = NewbieGuideDescConfig.DefaultLeft();
        config_16_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15234].Desc;

        NewbieGuideDescConfig config_16_8 = NewbieGuideDescConfig.DefaultRight();
        config_16_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15235].Desc;

        NewbieGuideDescConfig config_16_9 = NewbieGuideDescConfig.DefaultLeft();
        config_16_9.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15236].Desc;

        NewbieGuideDescConfig config_16_10 = NewbieGuideDescConfig.DefaultLeft();
        config_16_10.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15237].Desc;

        NewbieGuideDescConfig config_16_11 = NewbieGuideDescConfig.DefaultRight();
        config_16_11.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15238].Desc;

        // Guide 12 steps 1–11.
        _configData.Add(1201, config_16_1);
        _configData.Add(1202, config_16_2);
        _configData.Add(1203, config_16_3);
        _configData.Add(1204, config_16_4);
        _configData.Add(1205, config_16_5);
        _configData.Add(1206, config_16_6);
        _configData.Add(1207, config_16_7);
        _configData.Add(1208, config_16_8);
        _configData.Add(1209, config_16_9);
        _configData.Add(1210, config_16_10);
        _configData.Add(1211, config_16_11);
        #endregion

        #region 任务10: 制作\挂出蜡烛
        // Stored under guide 13 (keys 1301–1323). At 23 steps this is the longest group, still far
        // below the 100-step limit imposed by the key formula.
        NewbieGuideDescConfig config_15_1 = NewbieGuideDescConfig.DefaultLeft();
        config_15_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15239].Desc;

        NewbieGuideDescConfig config_15_2 = NewbieGuideDescConfig.DefaultRight();
        config_15_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15240].Desc;

        NewbieGuideDescConfig config_15_3 = NewbieGuideDescConfig.DefaultRight();
        config_15_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15241].Desc;

        NewbieGuideDescConfig config_15_4 = NewbieGuideDescConfig.DefaultLeft();
        config_15_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15242].Desc;

        NewbieGuideDescConfig config_15_5 = NewbieGuideDescConfig.DefaultLeft();
        config_15_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15243].Desc;

        NewbieGuideDescConfig config_15_6 = NewbieGuideDescConfig.DefaultLeft();
        config_15_6.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15244].Desc;

        NewbieGuideDescConfig config_15_7 = NewbieGuideDescConfig.DefaultLeft();
        config_15_7.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15245].Desc;

        NewbieGuideDescConfig config_15_8 = NewbieGuideDescConfig.DefaultRight();
        config_15_8.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15246].Desc;

        NewbieGuideDescConfig config_15_9 = NewbieGuideDescConfig.DefaultRight();
        config_15_9.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15247].Desc;

        NewbieGuideDescConfig config_15_10 = NewbieGuideDescConfig.DefaultRight();
        config_15_10.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15248].Desc;

        NewbieGuideDescConfig config_15_11 = NewbieGuideDescConfig.DefaultLeft();
        config_15_11.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15249].Desc;

        NewbieGuideDescConfig config_15_12 = NewbieGuideDescConfig.DefaultLeft();
        config_15_12.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15250].Desc;

        NewbieGuideDescConfig config_15_13 = NewbieGuideDescConfig.DefaultRight();
        config_15_13.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15251].Desc;

        NewbieGuideDescConfig config_15_14 = NewbieGuideDescConfig.DefaultRight();
        config_15_14.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15252].Desc;

        NewbieGuideDescConfig config_15_15 = NewbieGuideDescConfig.DefaultRight();
        config_15_15.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15253].Desc;

        NewbieGuideDescConfig config_15_16 = NewbieGuideDescConfig.DefaultRight();
        config_15_16.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15254].Desc;

        NewbieGuideDescConfig config_15_17 = NewbieGuideDescConfig.DefaultRight();
        config_15_17.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15255].Desc;

        NewbieGuideDescConfig config_15_18 = NewbieGuideDescConfig.DefaultLeft();
        config_15_18.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15256].Desc;

        NewbieGuideDescConfig config_15_19 = NewbieGuideDescConfig.DefaultLeft();
        config_15_19.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15257].Desc;

        NewbieGuideDescConfig config_15_20 = NewbieGuideDescConfig.DefaultRight();
        config_15_20.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15258].Desc;

        NewbieGuideDescConfig config_15_21 = NewbieGuideDescConfig.DefaultRight();
        config_15_21.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15259].Desc;

        NewbieGuideDescConfig config_15_22 = NewbieGuideDescConfig.DefaultLeft();
        config_15_22.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15260].Desc;

        NewbieGuideDescConfig config_15_23 = NewbieGuideDescConfig.DefaultRight();
        config_15_23.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15261].Desc;

        // Guide 13 steps 1–23, texts 15239–15261 in order.
        _configData.Add(1301, config_15_1);
        _configData.Add(1302, config_15_2);
        _configData.Add(1303, config_15_3);
        _configData.Add(1304, config_15_4);
        _configData.Add(1305, config_15_5);
        _configData.Add(1306, config_15_6);
        _configData.Add(1307, config_15_7);
        _configData.Add(1308, config_15_8);
        _configData.Add(1309, config_15_9);
        _configData.Add(1310, config_15_10);
        _configData.Add(1311, config_15_11);
        _configData.Add(1312, config_15_12);
        _configData.Add(1313, config_15_13);
        _configData.Add(1314, config_15_14);
        _configData.Add(1315, config_15_15);
        _configData.Add(1316, config_15_16);
        _configData.Add(1317, config_15_17);
        _configData.Add(1318, config_15_18);
        _configData.Add(1319, config_15_19);
        _configData.Add(1320, config_15_20);
        _configData.Add(1321, config_15_21);
        _configData.Add(1322, config_15_22);
        _configData.Add(1323, config_15_23);
        #endregion

        #region 任务11: 开启VIP
        // Stored under guide 14; every config in this group starts from `DefaultLeft`.
        NewbieGuideDescConfig config_17_1 = NewbieGuideDescConfig.DefaultLeft();
        config_17_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15262].Desc;

        NewbieGuideDescConfig config_17_2 = NewbieGuideDescConfig.DefaultLeft();
        config_17_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15263].Desc;

        NewbieGuideDescConfig config_17_3 = NewbieGuideDescConfig.DefaultLeft();
        config_17_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15264].Desc;

        NewbieGuideDescConfig config_17_4 = NewbieGuideDescConfig.DefaultLeft();
        config_17_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15265].Desc;

        NewbieGuideDescConfig config_17_5 = NewbieGuideDescConfig.DefaultLeft();
        config_17_5.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15265].Desc;

        _configData.Add(1401, config_17_1);
        _configData.Add(1402, config_17_2);
        _configData.Add(1403, config_17_3);
        _configData.Add(1404, config_17_4);
        _configData.Add(1440, config_17_5);

        #endregion

        #region 任务12: 挂出收卡经营
        // Stored under guide 15 (keys 1501–1504); all four configs start from `DefaultLeft`.
        NewbieGuideDescConfig config_18_1 = NewbieGuideDescConfig.DefaultLeft();
        config_18_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15266].Desc;

        NewbieGuideDescConfig config_18_2 = NewbieGuideDescConfig.DefaultLeft();
        config_18_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15267].Desc;

        NewbieGuideDescConfig config_18_3 = NewbieGuideDescConfig.DefaultLeft();
        config_18_3.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15268].Desc;

        NewbieGuideDescConfig config_18_4 = NewbieGuideDescConfig.DefaultLeft();
        config_18_4.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15269].Desc;

        // Guide 15 steps 1–4.
        _configData.Add(1501, config_18_1);
        _configData.Add(1502, config_18_2);
        _configData.Add(1503, config_18_3);
        _configData.Add(1504, config_18_4);
        #endregion

        #region 任务13: 转蛋
        // Last group, guide 16, using texts 15270 and 15271, the end of the text ID sequence used
        // in this constructor.
        NewbieGuideDescConfig config_19_1 = NewbieGuideDescConfig.DefaultLeft();
        config_19_1.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15270].Desc;

        NewbieGuideDescConfig config_19_2 = NewbieGuideDescConfig.DefaultLeft();
        config_19_2.DialogContent = CacheManager.languageConfigMap[LanguageSuffix +15271].Desc;

        // Guide 16 steps 1 and 2; 1602 is the highest key registered. A new guide would continue
        // at 17 × 100 + 1 = 1701.
        _configData.Add(1601, config_19_1);
        _configData.Add(1602, config_19_2);

        #endregion
    }

    /// <summary>
    /// Called for the current guide step. It reads the step from `NewbieGuideManager.Instance`
    /// rather than taking parameters, so that manager's `newbieGuideID` and `nowGuide.clickNo` must
    /// already point at the step to display.
    /// </summary>
    public void ShowDesc()
    {
        // Logs the guide ID and click number that the key below is built from, which helps match a
        // missing dialog to its absent key.
        Debug.Log("新手引导:任务号" + NewbieGuideManager.Instance.newbieGuideID + "步奏号" + NewbieGuideManager.Instance.nowGuide.clickNo);
        // Same formula as the constructor's keys. Guide 9 click 5 gives 9 × 100 + 5 = 905
        // (`config_12_5`). A click number of 100 or more would spill into the next guide: guide 2
        // click 100 gives 300, the key range of guide 3.
        int key = NewbieGuideManager.Instance.newbieGuideID * 100 + NewbieGuideManager.Instance.nowGuide.clickNo;

        // `ContainsKey` is checked first so the indexer never sees a missing key. A step whose
        // looked-up text is the literal string "NULL" is treated as having no dialog and takes the
        // hide branch, which lets the language table switch a step's dialog off without changing
        // this code.
        if (
            _configData.ContainsKey(key) &&
            _configData[key].DialogContent != "NULL"
        ) //任务号*100+步骤号作为Key
        {
            // The panel is closed before the new config is set and the panel is shown again. A
            // dialog left open from the previous step is therefore closed before the next step's
            // dialog opens.
            UI_2DManagerCs.SP.HidenUIByName2(GuiderController.NAME);
            // Passes the stored instance itself, so the same config object is handed over each
            // time that step is shown.
            GuiderController.SetConfig(_configData[key]);
            // Opens the guide panel at the `NEWBIE` sorting ID, after `SetConfig` so the config is
            // already in place when the panel is shown.
            UI_2DManagerCs.SP.ShowUIByName2(GuiderController.NAME, true, UIPrefab2DSortingID.NEWBIE, false);
        }
        else
        {
            // Steps with no entry or with "NULL" text close the panel, so the previous step's
            // dialog does not stay on screen.
            HideDesc();
        }
    }

    /// <summary>
    /// Public so callers outside this class can close the guide dialog directly. `ShowDesc` also
    /// uses it as its fallback when a step has no text.
    /// </summary>
    public void HideDesc()
    {
        // Only closes the panel by name. The stored configs and the guide state in
        // `NewbieGuideManager` are left unchanged, so a later `ShowDesc` can display the dialog
        // again.
        UI_2DManagerCs.SP.HidenUIByName2(GuiderController.NAME);
    }
}
