/*
 * Shows a looping attack effect from this object toward `target`. On enable it finds the fire
 * point and reads three effect asset names from `CacheManager.sourceConfigMap`. `InitEffect` then
 * polls every 0.1 s until all three effect objects exist in `LoadManager`'s sources and have been
 * created. It keeps them hidden and shares them through `TraderManager.SP.DownLoadEffect` under
 * keys 1 (begin), 2 (fight) and 3 (end). Once all three are ready, `Fight` starts an endless loop.
 * Every 3 to 5 seconds it flashes the begin effect and fires four clones of entry 2 at the target.
 * `Skill_BaseMove` carries each clone and receives entry 3 to play on arrival.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 技能范例
/// </summary>
public class Skill_Base : MonoBehaviour
{
    #region  Param
   
    /// <summary>
    /// 技能ID
    /// </summary>
    public int id;

    /// <summary>
    /// 发射点
    /// </summary>
    private Transform firePoint;

    /// <summary>
    /// 开始的特效
    /// </summary>
    private GameObject effectBegin;

    /// <summary>
    /// 战斗用特效
    /// </summary>
    private GameObject effectFight;

    /// <summary>
    /// 结束的特效
    /// </summary>
    private GameObject effectEnd;

    /// <summary>
    /// 技能目标
    /// </summary>
    public GameObject target;

    /// <summary>
    /// 临时加载文件的名称
    /// </summary>
    private string tempVer;

    /// <summary>
    /// 开始的技能名称
    /// </summary>
    private string nameBegin;

    /// <summary>
    /// 开始的技能路径
    /// </summary>
    private string pathBegin;

    /// <summary>
    /// 战斗的技能名称
    /// </summary>
    private string nameFight;

    /// <summary>
    /// 战斗的技能路径
    /// </summary>
    private string pathFight;

    /// <summary>
    /// 结束的技能名称
    /// </summary>
    private string nameEnd;

    /// <summary>
    /// 结束的技能路径
    /// </summary>
    private string pathEnd;

    /// <summary>
    /// 临时时间
    /// </summary>
    private int tempTime;

    /// <summary>
    /// 临时bool
    /// </summary>
    private bool tempBool = true;

    /// <summary>
    /// 移动挂载
    /// </summary>
    private Skill_BaseMove skillBaseMove;
    #endregion

    #region Print Message
    
    /// <summary>
    /// 激活脚本
    /// </summary>
    private void OnEnable()
    {
        // Reset on every enable so the `InitEffect` polling loop, which stops by clearing this
        // flag, runs again after the object is re-enabled.
        tempBool = true;
        Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>();
        // `GetComponentsInChildren` includes this object's own transform and, by default, skips
        // inactive children; the first transform named "st_1" becomes the spawn point for the
        // begin effect and for every projectile.
        firePoint = allChildren.Where(p => p.name == "st_1").FirstOrDefault();
        // `DownLoad` must run before `Init` so the asset names are set before `InitEffect` looks
        // them up.
        DownLoad();
        Init();
    }

    /// <summary>
    /// 下载特技特效
    /// </summary>
    private void DownLoad()
    {
        // Only the names and directories are read here from the three fixed config entries; no
        // loading happens in this method.
        nameBegin = CacheManager.sourceConfigMap[2001].ModelCode;
        pathBegin = CacheManager.sourceConfigMap[2001].Dir;
        nameFight = CacheManager.sourceConfigMap[2003].ModelCode;
        pathFight = CacheManager.sourceConfigMap[2003].Dir;
        nameEnd = CacheManager.sourceConfigMap[2032].ModelCode;
        pathEnd = CacheManager.sourceConfigMap[2032].Dir;

       
    }

    /// <summary>
    /// 检测特技特效资源是否存在，不存在的话后台下载
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_path"></param>
    private void DownLoadSource(string _name, string _path)
    {
        // The check is keyed on the asset name. If an asset with that key is already
        // checked or loaded, nothing is requested.
        if (!LoadManager.SP.CheckedSameAssetByKey(_name) && LoadManager.SP.GetSourceByName(_name) == null)
        {
            // The request is built by hand. For an asset name N, the source becomes
            // `localAppSourcePathURL + streamingPath + "effect/N.unity3d"`, with its version taken
            // from config entry 2003.
            CAsset asset = new CAsset();
            asset.type = 2;
            asset.name = _name;
            asset.ver = CacheManager.sourceConfigMap[2003].Ver;
            asset.source = LoadManager.localAppSourcePathURL + LoadManager.streamingPath + "effect/" + _name + ".unity3d";
            GameAppCs.SP.LoadMethod(asset, false);


        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {  
        StartCoroutine(InitEffect());  //用于检测特技特效资源是否完全加载完成，如果完成了就开始播放特效
    }
    #endregion

    #region  Print and Coroutine Method

    /// <summary>
    /// 初始化特技特效
    /// </summary>
    /// <returns></returns>
    IEnumerator InitEffect()
    {
        while (tempBool)
        {
            // Counts how many of the three effects are ready in this pass. It is reset every pass,
            // so all three must be counted in the same pass.
            int i = 0;
            yield return new WaitForSeconds(0.1f);
           

            // The begin effect is only created once its asset already appears in the sources;
            // nothing in this loop requests it.
            if (effectBegin == null && LoadManager.SP.ContainsKeyFromSources(nameBegin))
            {
                UnityEngine.Object temp1 = LoadManager.SP.CreateSourceByName(nameBegin);
                if (temp1 != null)
                {

                    effectBegin = temp1 as GameObject;


                    Transform[] temp = effectBegin.GetComponentsInChildren<Transform>();

                    foreach (Transform child in temp)
                    {

                        child.gameObject.layer = 14;  //设置layer
                    }

                    // Kept hidden until `RandomFight` shows it.
                    effectBegin.SetActive(false);

                    // Add on first use and overwrite afterwards, so a second enable replaces entry
                    // 1 instead of failing on a duplicate key.
                    if (!TraderManager.SP.DownLoadEffect.ContainsKey(1))
                    {
                        TraderManager.SP.DownLoadEffect.Add(1, effectBegin);
                    }
                    else
                    {
                        TraderManager.SP.DownLoadEffect[1] = effectBegin;
                    }

                    // The begin effect is placed once here and is only toggled on and off later,
                    // so it stays where the fire point was at load time.
                    effectBegin.transform.position = firePoint.position;
                    effectBegin.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 26.7f));

                    i++;
                }
            }
            else if (effectBegin != null)
            {
                // An effect created in an earlier pass still counts toward the total.
                i++;
            }

            if (effectFight == null && LoadManager.SP.ContainsKeyFromSources(nameFight))
            {
                UnityEngine.Object temp2 = LoadManager.SP.CreateSourceByName(nameFight);
                if (temp2 != null)
                {

                    effectFight = temp2 as GameObject;

                    Transform[] temp = effectFight.GetComponentsInChildren<Transform>();

                    foreach (Transform child in temp)
                    {

                        child.gameObject.layer = 14;  //设置layer
                    }

                    effectFight.transform.rotation = Quaternion.Euler(0, 0, 124.5f);
                    // These children are looked up by name; the fight template is reshaped once
                    // here, and every projectile clone inherits this setup.
                    effectFight.transform.FindChild("effect_02_02_a").localRotation = Quaternion.Euler(0, 0, 0);
                    effectFight.transform.FindChild("effect_02_02_b").gameObject.SetActive(false);
                    effectFight.transform.localScale = new Vector3(2, 0.3f);


                    effectFight.SetActive(false);

                    // `CreateEffect` clones projectiles from this dictionary entry, not from the
                    // `effectFight` field.
                    if (!TraderManager.SP.DownLoadEffect.ContainsKey(2))
                    {
                        TraderManager.SP.DownLoadEffect.Add(2, effectFight);
                    }
                    else
                    {

                        TraderManager.SP.DownLoadEffect[2] = effectFight;
                    }

                    i++;
                }

            }
            else if (effectFight != null)
            {
                i++;
            }
            else if (effectFight == null && !LoadManager.SP.ContainsKeyFromSources(nameFight))
            {
                DownLoadSource(nameFight, pathFight);
            }


            if (effectEnd == null && LoadManager.SP.ContainsKeyFromSources(nameEnd))
            {
                UnityEngine.Object temp3 = LoadManager.SP.CreateSourceByName(nameEnd);
                if (temp3 != null)
                {

                    effectEnd = temp3 as GameObject;
                    // Entry 3 is a hidden template; `Skill_BaseMove` clones it at the target when
                    // a projectile arrives.
                    effectEnd.SetActive(false);

                    if (!TraderManager.SP.DownLoadEffect.ContainsKey(3))
                    {
                        TraderManager.SP.DownLoadEffect.Add(3, effectEnd);
                    }
                    else
                    {
                        TraderManager.SP.DownLoadEffect[3] = effectEnd;
                    }
                    i++;
                }
            }
            else if (effectEnd != null)
            {
                i++;
            }

            // For example, if begin and end are created but the fight asset is still downloading,
            // `i` ends at 2 and polling continues.
            if (i == 3)  //三个特技特效全部加载完成后
            {
                // The `while` condition is false from now on, so this coroutine ends after calling
                // `Fight`.
                tempBool = false;  //停止协程

                Fight();   //激活技能
            }

        }
    }
    
    /// <summary>
    /// 检测资源是否已经被删除
    /// </summary>
    /// <param name="_i"></param>
    /// <returns></returns>
    private bool IsDown(int _i)
    {
        // An empty dictionary counts as removed for every index.
        if (TraderManager.SP.DownLoadEffect.Count == 0)
        {
            return true;
        }
        else
        {
            // For `_i` 1 to 3 the result is true when `Count < _i`. When `Count >= 3`, it is true
            // only if entry `_i` is null. Otherwise it falls through to false. For example,
            // `Count` 2 with `_i` 1 is neither below 1 nor at least 3, so it returns false. Any
            // `_i` outside 1 to 3 also returns false when the dictionary is not empty.
            if (_i == 1)
            {
                if (TraderManager.SP.DownLoadEffect.Count < _i)
                {

                    return true;
                }
                else
                {
                    if (TraderManager.SP.DownLoadEffect.Count >= 3)
                    {
                        if (TraderManager.SP.DownLoadEffect[1] == null)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
            }
            else if (_i == 2)
            {

                if (TraderManager.SP.DownLoadEffect.Count < _i)
                {

                    return true;
                }
                else
                {
                    if (TraderManager.SP.DownLoadEffect.Count >= 3)
                    {
                        if (TraderManager.SP.DownLoadEffect[2] == null)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
            }
            else if (_i == 3)
            {

                if (TraderManager.SP.DownLoadEffect.Count < _i)
                {

                    return true;
                }
                else
                {
                    if (TraderManager.SP.DownLoadEffect.Count >= 3)
                    {
                        if (TraderManager.SP.DownLoadEffect[3] == null)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }


            }



            return false;
        }



    }
    
    /// <summary>
    /// 动画播放完执行方法
    /// </summary>
    public void Fight()
    {
        // Each call starts another independent `RandomFight` loop.
        StartCoroutine(RandomFight());
    }
    /// <summary>
    /// 随机技能释放
    /// </summary>
    /// <returns></returns>
    IEnumerator RandomFight()
    {
        // The loop never exits by itself.
        while (true)
        {
            // The integer overload excludes the upper bound, so the wait is 3, 4 or 5 seconds.
            tempTime = UnityEngine.Random.Range(3, 6);
            yield return new WaitForSeconds(tempTime);
            effectBegin.SetActive(true);  //开始特效激活

            // The begin effect stays visible for 0.8 s after each activation.
            StartCoroutine(HideEffect(0.8f));
            // With `i` from 1 to 4, shots start after 0.2, 0.4, 0.6 and 0.8 s, so the last one
            // fires as the begin effect hides.
            for (int i = 1; i < 5; i++)
            {
                StartCoroutine(CreateEffect(0.2f * i));
            }
        }
    }

    /// <summary>
    /// 隐藏开始特效
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    IEnumerator HideEffect(float _time)
    {
        yield return new WaitForSeconds(_time);
        effectBegin.SetActive(false);   //隐藏开始特效
    }

    /// <summary>
    /// 创建特效
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    IEnumerator CreateEffect(float _time)
    {
        yield return new WaitForSeconds(_time);
        // Both the projectile template and the end-effect template must be registered, otherwise
        // this shot is skipped.
        if (TraderManager.SP.DownLoadEffect.ContainsKey(2) && TraderManager.SP.DownLoadEffect.ContainsKey(3))
        {
            // The stored template is inactive, and a clone of an inactive object is created
            // inactive, so it is switched on explicitly.
            GameObject temp = Instantiate(TraderManager.SP.DownLoadEffect[2]) as GameObject;
            temp.transform.position = firePoint.position;
            temp.SetActive(true);

            // Overwritten by each shot, so the field only refers to the most recent projectile.
            skillBaseMove = temp.AddComponent<Skill_BaseMove>();   //挂载特效发射移动方法

            // Without a target no move starts, and the clone is removed.
            if (target != null)
            {
                // The target position is read once at fire time. The clone moves there linearly in
                // 0.3 s, and on arrival `Skill_BaseMove` spawns the end effect there and destroys
                // the clone.
                skillBaseMove.Move(target.transform.position, 0.3f, TraderManager.SP.DownLoadEffect[3]);   //调用特效移动方法
            }
            else
            {
                Destroy(temp);
            }
        }
    }
}
#endregion
