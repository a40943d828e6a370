/*
 * Defines a guide record type and a manager reached through one shared static instance. The
 * manager keeps a dictionary of records by integer key and can parse an "x,y" string into a
 * record's point.
 */
using UnityEngine;
using System.Collections.Generic;
public class LeadVo {
	public int code;//编号
	public int leadType;//引导类型
	public int trigger;//出发类型
	public string criteria1;//触发条件
	public string criteria2;
	public string criteria3;
	public string criteria4;
	public string show1;//ui点击
	public string show2;//ui点击
	public string show3;//ui点击
	public string text;//显示文字
	public Vector2 point;
}

public class LeadManager {
	
	public Dictionary<int,LeadVo> leadDic=new Dictionary<int, LeadVo>();
	public LeadManager(){
		
		
	}
	/// <summary>
	/// Created by the static initializer, so SP returns this same instance on every call.
	/// </summary>
	private static LeadManager manager=new LeadManager();
	
	public static LeadManager SP{
		get{
			return manager;
		}
	}
	public void AddLead(string _point){
		LeadVo vo = new LeadVo ();
		// Example: "12.5,30" gives x 12.5 and y 30. Fewer than two comma parts throws
		// IndexOutOfRangeException, and float.Parse reads numbers by the current culture.
		string[] strarr = _point.Split (',');
		vo.point.x = float.Parse(strarr [0]);
		vo.point.y = float.Parse(strarr [1]);
		
	}
	/// <summary>
	/// 用类型
	/// </summary>
	public void UseLead(){
		
	}
	/// <summary>
	/// 关闭引导
	/// </summary>
	public void CloseLead(){
		
	}
}
