/*
 * A singleton that holds the medal category to buy (needType), the medals offered for it, and a
 * getbuy list. getActiveType turns the category into an index.
 */
using System.Collections.Generic;
public class MedalData
{	
	
	private int k;
	public List<MedalVo> getbuy= new List<MedalVo>();
	public List<MedalVo> needToBuyMedal=new List<MedalVo>();
	private static MedalData medaldata=new MedalData();
	public static MedalData SP {get { return medaldata;}}
	public string needType=string.Empty;
	//需要购买哪种类型的订阅奖章
	public int getActiveType(){
	// Maps A through B3 to 0–7; an empty or unknown needType also gives 0, the same as "A".
	if(needType=="A"){
			k=0;
		}else if(needType=="A1"){
			k=1;
		}else if(needType=="A2"){
			k=2;
		}else if(needType=="A3"){
			k=3;
		}else if(needType=="B"){
			k=4;
		}else if(needType=="B1"){
			k=5;
		}else if(needType=="B2"){
			k=6;
		}else if(needType=="B3"){
			k=7;
		}else{
			k=0;
		}
		return k;
	}
}
