/*
 * Tracks running effects in two places: a list that Breathe ticks on each call and prunes of null
 * or stopped entries, and a dictionary of effect lists keyed by an integer id that lets callers
 * query, relayer or stop every effect of one id. One static instance is reached through SP.
 * AddEffect and AddEffectDic fill separate collections, so an effect is ticked by Breathe only if
 * it was also added with AddEffect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EffectManager
{
	public EffectManager ()
	{
		RunEffectArr = new List<BassEffect> ();
	}
	
	private static EffectManager manager = new EffectManager();
	public static EffectManager SP {get{return manager;}}

	public Dictionary<int, List<BassEffect>> RunEffectDic = new Dictionary<int, List<BassEffect>> (); 
	//处理
	private List<BassEffect> RunEffectArr;
	
	//心跳
	public void Breathe(){
		//得到需要处理的数据
		for (int n = 0; n < RunEffectArr.Count; n++) {
				BassEffect _basefw = RunEffectArr[n];
			if(_basefw==null){
				// Decrementing n after RemoveAt makes the loop revisit this index, which now holds
				// the next element; without it that element would go unticked this call.
				RunEffectArr.RemoveAt(n--);
				continue;
			}else if(_basefw.State() == EEffectState.enum_State_Stop){
				RunEffectArr.RemoveAt(n--);
				continue;
			}else{
				_basefw.Breathe();
			}
		}
	}
	//添加战斗动画
	public void AddEffect(BassEffect effectBase){
			RunEffectArr.Add(effectBase);
	}
	/// <summary>
	/// Returns the effect whose key matches, or null when no key matches.
	/// </summary>
	public BassEffect getEffect(string  key){
		// b starts as null, so for an empty list the final check returns null.
		BassEffect b=null;
		for (int n = 0; n < RunEffectArr.Count; n++) {
			b = RunEffectArr[n];
			if(key==b.Key){
				break;		
			}
		}
		
		// If the loop ends without a match, b holds the last entry with a different key, so this
		// second comparison is what turns a miss into null.
		return (b!=null&&key==b.Key)?b:null;
	}
	/// <summary>
	/// key 为唯一值
	/// </summary>
	/// <param name="_id"></param>
	/// <param name="_base"></param>
	public void AddEffectDic(int _id,BassEffect _base){
		if (RunEffectDic.ContainsKey(_id)) {
			List<BassEffect> ls =  RunEffectDic [_id];
			ls.Add(_base);
			RunEffectDic[_id] = ls;
		} else {
			List<BassEffect> ls = new List<BassEffect>();
			ls.Add(_base);
			RunEffectDic.Add(_id,ls);
		}
	}
	
	public bool HaveEffectDic(int _id,int _code){
		if (RunEffectDic.ContainsKey(_id)) {
			// True when at least one effect stored under _id has the given Code; an id with an
			// empty list gives false.
			BassEffect _ef = RunEffectDic[_id].Where<BassEffect>(p=>p.Code==_code).FirstOrDefault();
			if(_ef!=null){
				return true;
			}
			return false;
		} else {
			return false;
		}
	}
	
	public void ChangeEffectLayer(int _id,int _layer){
		if (RunEffectDic.ContainsKey (_id)) {
			List<BassEffect> ls =  RunEffectDic [_id];
			if(ls.Count>0){
				for(int i=0;i<ls.Count;i++){
					if(ls[i]!=null&&ls[i].gameObject!=null){
						// GetComponentsInChildren also returns the root's own Transform, so the
						// effect object and its active descendants all move to _layer.
						Transform[] _ts = ls[i].gameObject.GetComponentsInChildren<Transform>();
						foreach(Transform _t in _ts){
							_t.gameObject.layer = _layer;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// 移除战斗动画 根据战士人员ID
	/// </summary>
	/// <param name="_id">_id.</param>
	public void DelEffectDic(int _id){
		if (RunEffectDic.ContainsKey (_id)) {
			List<BassEffect> ls =  RunEffectDic [_id];
			if(ls.Count>0){
				for(int i=0;i<ls.Count;i++){
					ls[i].Stop();
				}
			}
		}
		
		//战斗结束判定龙的死亡 调用结算界面
		if(FightManager.SP.isOver&&!FightManager.SP.isShowWin){
			Debug.Log("dev:龙死亡，调用的战斗结束");
			FightManager.SP.isShowWin = true;
			FightManager.SP.EndBattle();
		}
	}
	public void DelEffectVertigo(int _id){
		if (RunEffectDic.ContainsKey (_id)) {
			List<BassEffect> ls =  RunEffectDic [_id];
			if(ls.Count>0){
				for(int i=0;i<ls.Count;i++){
					if(ls[i].Code==2051){
						ls[i].Stop();
						// ls and RunEffectDic[_id] are the same list, so removing shifts later
						// entries down and i-- keeps the loop from skipping the next one.
						RunEffectDic[_id].Remove(ls[i]);
						i--;
					}
				}
			}
		}
	}
	public void DelEffectBySkill(int _id,int _skillID){

		if (RunEffectDic.ContainsKey (_id)) {
				List<BassEffect> ls =  RunEffectDic [_id];
			if(ls.Count>0){
				for(int i=0;i<ls.Count;i++){
					// Keys matched here have the form id_skill, so id 7 with skill 301 matches the
					// key "7_301".
					if(ls [i].Key == _id+"_"+_skillID){
						ls [i].Stop();
						RunEffectDic[_id].Remove(ls[i]);
						i--;
					}
				}
			}
		}
		
	}
}
