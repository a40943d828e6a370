/*
 * One production option in the factory panel. Its button stores this option's rule_idx in
 * FactoryManager.SP.ruleID and asks the server for a production with the building's code and star
 * level. updateInfo shows the duration, coin price and count.
 */
using UnityEngine;
using LitJson;
using System.Text;

public class FactoryItem :UIBaiscCs{

	public UILabel labMoney;
	public UILabel labTime;
	public UILabel labNumber;
	public GameObject btnProduction;
	public UISprite Icon;
	public int rule_idx;

	public static string NAME = "FactoryItem";

	void Start () {
		UIEventListener listener = UIEventListener.Get(btnProduction.gameObject);
		listener.onClick = OnClickSelectCard;
	}

	private void OnClickSelectCard(GameObject obj)
	{
		if (btnProduction.gameObject == obj)
		{
			Debug.Log("dev:点击了生产按钮");
			FactoryManager.SP.ruleID = rule_idx;
			
			StringBuilder sb = new StringBuilder();
			JsonWriter json = new JsonWriter(sb);
			json.WriteObjectStart(); 
			//生产工厂类型
			json.WritePropertyName("bulidingcode");
			json.Write(FactoryManager.SP.vo.bulidingcode + "");
			//建筑星级
			json.WritePropertyName("bulidingstar");
			json.Write(FactoryManager.SP.vo.star + "");
			json.WriteObjectEnd();
			string jsonData = sb.ToString();
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.radomProduct", jsonData, true, false, string.Empty);

			// During the newbie guide, the mask is shown once the request has been sent.
			if (NewbieGuideManager.Instance.isGuide) {
				NewbieGuideManager.Instance.ShowMask();
			}
		}
	}

	public void updateInfo(BuildVo vo, int idx, int secs, int coins, int counts, int grade){
		updateTime (secs);
		updateCoins (coins);
		updateCount (counts);
	}

	private void udpateGrade(BuildVo vo, int grade){
	}

	private void updateCount(int counts){
		// For zero or negative counts the label keeps whatever text it had before.
		if (counts > 0) {
			labNumber.text = "* "+counts;
		}
	}

	private void updateCoins(int coins){
		labMoney.text = ""+coins;
	}

	/// <summary>
	/// Splits seconds into days, hours and whole minutes, dropping leftover seconds; e.g. 90061
	/// gives 1天1小时1分钟. The tests are strict, so exactly 86400 becomes 24小时, and under 60 seconds
	/// yields an empty label.
	/// </summary>
	private void updateTime(int secs){
		int iDay 	= 0;
		int iHour 	= 0;
		int iMinute = 0;
		if (secs > 86400) {
			iDay = secs / 86400; 
			secs -= iDay * 60 * 60 * 24;
		}
		if (secs > 3600) {
			iHour = secs / 3600; 
			secs -= iHour * 60 * 60;
		}
		iMinute = secs / 60;
		string strTime = "";
		if (iDay > 0) {
			strTime = iDay + "天";
		}
		if (iHour > 0) {
			strTime = strTime + iHour+"小时";
		}
		if(iMinute > 0) {
			strTime = strTime + iMinute+"分钟";
		}
		if (labTime != null) {
			labTime.text = strTime;
		}
	}
}
