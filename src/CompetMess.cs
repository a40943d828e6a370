/*
 * Builds the arena challenge panel. It shows the player's challenge count against a medal-based
 * cap, plus level, portrait, power and rank digits. It spawns one entry per other challenge role
 * in two columns, and routes its three buttons to rewards, formation or buying challenges. The
 * first enable wires listeners, localizes labels and takes the hidden everyRoles panel as the
 * spawn template; StartIni then clears old entries, generates new ones and refreshes the rank.
 * Entry 0 of warReportData's challengeRoles supplies the player's rank and the rest become
 * entries, while a once-per-second coroutine keeps the cooldown label current.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

public class CompetMess : MonoBehaviour
{
	public UIButton receiveBtn;

	public UIButton adjustBtn;

	public GameObject plusBtn;

	public UISprite roleImage;

	public UILabel explabel;

	public UILabel roleMainlevel;

	public UILabel rolename;

	public UILabel nextTime;

	public UILabel battlepow;

	public UISprite nowChallgeCount;

	public Transform node;

	/// <summary>
	/// Template copied by Generate; Ini replaces it with the component on the everyRoles UI object.
	/// </summary>
	public everyRoles everyrole;

	private everyRoles role;

	public UILabel nono;

	/// <summary>
	/// Stays 0 until the first OnEnable has run the one-time setup; StartIni also checks it so
	/// Generate has a template.
	/// </summary>
	private int initState;

	/// <summary>
	/// Four digit sprites for the rank, left to right; setRankNum indexes 0 to 3, so the list needs
	/// at least four entries.
	/// </summary>
	public List<UISprite> rans = new List<UISprite>();

	public static string NAME = "CompetMess";

	/// <summary>
	/// Spawned entries, tracked so deleteChilds can destroy them.
	/// </summary>
	private List<GameObject> objs = new List<GameObject>();

	private void Start()
	{
	}

	private void OnEnable()
	{
		// One-time setup only; the countdown coroutine below is started on every enable.
		if (initState == 0)
		{
			Ini();
			initState = 1;
			localset();
			StartCoroutine(SetPlusActive());
		}
		StartCoroutine(setNextTIme());
		if (NewbieGuideManager.Instance.isGuide)
		{
			int newbieGuideID = NewbieGuideManager.Instance.newbieGuideID;
			// Guide step 16 points the player at a spawned entry once the panel is visible.
			if (newbieGuideID == 16)
			{
				StartCoroutine(WaitForOnenable());
			}
		}
	}

	private IEnumerator WaitForOnenable()
	{
		// The short wait lets the panel finish showing before an entry is looked up and measured.
		yield return new WaitForSeconds(0.1f);
		NewbieGuideManager.Instance.HideMask();
		Transform transform = base.transform.FindChild("roles");
		if (transform != null)
		{
			// With N children under "roles" this targets the entry named everyrole N, matching the
			// names Generate assigns.
			string name = "everyrole" + transform.childCount;
			Transform transform2 = transform.transform.FindChild(name);
			BoxCollider component = transform2.gameObject.GetComponent<BoxCollider>();
			Transform transform3 = transform2.FindChild("CenterObj");
			// The touch area is sized from the entry's BoxCollider and centred on its CenterObj
			// child.
			NewbieGuideManager.Instance.nowGuide.clickNo = 2;
			NewbieGuideManager.Instance.SetTouchArea(transform3.position, new Vector2(component.size.x, component.size.y), NewbieGuideManager.PostionType.UIPosition, true);
		}
	}

	private void Ini()
	{
		// The everyRoles UI is hidden and only its component kept, so it serves as an Instantiate
		// template rather than a visible panel.
		GameAppCs.SP.Ui2dManager.HidenUIByName2(everyRoles.NAME);
		everyrole = (UI_2DManagerCs.SP.uiMap["everyRoles"].obj as GameObject).GetComponent<everyRoles>();
		setListen();
		mainInfo();
	}

	private void setListen()
	{
		UIEventListener.Get(receiveBtn.gameObject).onClick = OnClik;
		UIEventListener.Get(adjustBtn.gameObject).onClick = OnClik;
		UIEventListener.Get(plusBtn.gameObject).onClick = OnClik;
	}

	private IEnumerator setNextTIme()
	{
		string nonoTime = "0:00";
		while (true)
		{
			yield return new WaitForSeconds(1f);
			// Each tick the label ends up written by the later check: "0:00" when PvpState is
			// "ok", otherwise setDownCount's output.
			if (warReportData.SP.PvpState == string.Empty)
			{
				if (CacheManager.SP.userVo.CDpvpTime <= 0)
				{
					nextTime.text = nonoTime;
				}
				else
				{
					setDownCount();
				}
			}
			if (warReportData.SP.PvpState == "ok")
			{
				nextTime.text = nonoTime;
			}
			else
			{
				setDownCount();
			}
		}
	}

	private void setDownCount()
	{
		string text = "0:00";
		// Splits seconds into minutes and seconds; seconds under 10 get a leading zero, so 125
		// shows "2:05". Zero or negative shows "0:00".
		if (warReportData.SP.downcount > 0)
		{
			if (warReportData.SP.downcount % 60 < 10)
			{
				nextTime.text = string.Empty + warReportData.SP.downcount / 60 + ":0" + warReportData.SP.downcount % 60;
			}
			else
			{
				nextTime.text = string.Empty + warReportData.SP.downcount / 60 + ": " + warReportData.SP.downcount % 60;
			}
		}
		else
		{
			nextTime.text = text;
		}
	}

	/// <summary>
	/// Public refresh of the header and rank after outside data changes.
	/// </summary>
	public void recall()
	{
		mainInfo();
		setMain();
	}

	private void mainInfo()
	{
		// The cap is the medal-derived limit, e.g. 3 challenges with an active silver medal shows
		// "3/18".
		int num = getmedalsOk("B2");
		explabel.text = CacheManager.SP.userVo.ChallgeCount + "/" + num;
		roleMainlevel.text = CacheManager.SP.userVo.Battlelevel.ToString();
		// Role types other than 0, 1 and 2 keep whatever sprite was already set.
		if (CacheManager.SP.userVo.Roletype == 0)
		{
			roleImage.spriteName = "Public_01_033";
		}
		else if (CacheManager.SP.userVo.Roletype == 1)
		{
			roleImage.spriteName = "Public_01_031";
		}
		else if (CacheManager.SP.userVo.Roletype == 2)
		{
			roleImage.spriteName = "Public_01_078";
		}
		rolename.text = CacheManager.SP.userVo.Rolename.ToString();
		// N0 adds group separators and drops decimals, so 12345 shows as "12,345" under an English
		// culture.
		battlepow.text = string.Format("{0:N0}", CacheManager.SP.userVo.Strategy);
	}

	private void setMain()
	{
		// Entry 0 holds the player's own rank; an empty list blanks all four digits.
		if (warReportData.SP.challengeRoles.Count > 0)
		{
			string nu = warReportData.SP.challengeRoles[0].rank.ToString();
			setRankNum(nu);
		}
		else
		{
			setZero();
		}
		CacheManager.roleConfigMap.TryGetValue(CacheManager.SP.userVo.Rolecode, out var _);
		string str = "B2";
		int num = getmedalsOk(str);
		// Fraction of the cap, e.g. 5 of 10 gives 0.5; getmedalsOk never returns below 10, so the
		// divisor is never zero.
		nowChallgeCount.fillAmount = (float)CacheManager.SP.userVo.ChallgeCount / (float)num;
	}

	/// <summary>
	/// Lays rank digits into four slots: one digit in slot 2, two in slots 1–2, three in slots 1–3,
	/// four in all. A negative rank or "0" blanks every slot and shows text 5285 in nono. Ranks of
	/// five or more digits match no case and leave the display unchanged.
	/// </summary>
	private void setRankNum(string nu)
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		char[] array = nu.ToCharArray();
		if (warReportData.SP.challengeRoles[0].rank < 0)
		{
			nono.text = CacheManager.languageConfigMap[localizeStr + "5285"].Desc;
			for (int i = 0; i < 4; i++)
			{
				setspriteName(rans[i]);
			}
		}
		else
		{
			int nuu = array.Length;
			switch (nuu)
			{
			case 0:
				for (int num3 = 0; num3 < 4; num3++)
				{
					setspriteName(rans[num3]);
				}
				nono.text = CacheManager.languageConfigMap[localizeStr + "5285"].Desc;
				break;
			case 1:
				if (array[0].ToString() == "0")
				{
					for (int num5 = 0; num5 < 4; num5++)
					{
						setspriteName(rans[num5]);
					}
					nono.text = CacheManager.languageConfigMap[localizeStr + "5285"].Desc;
				}
				else
				{
					setspriteName(rans[0]);
					setspriteName(rans[1]);
					setspriteName(rans[2], array[0]);
					setspriteName(rans[3]);
					nono.text = string.Empty;
				}
				break;
			case 2:
				setspriteName(rans[0]);
				setspriteName(rans[1], array[0]);
				setspriteName(rans[2], array[1]);
				setspriteName(rans[3]);
				nono.text = string.Empty;
				break;
			case 3:
				setspriteName(rans[0]);
				setspriteName(rans[1], array[0]);
				setspriteName(rans[2], array[1]);
				setspriteName(rans[3], array[2]);
				nono.text = string.Empty;
				break;
			case 4:
				for (int num7 = 0; num7 < 4; num7++)
				{
					setspriteName(rans[num7], array[num7]);
				}
				nono.text = string.Empty;
				break;
			}
		}
	}

	/// <summary>
	/// c is a digit char appended to the base name, so '7' selects "num_02_007" and
	/// MakePixelPerfect resizes to it; null clears the slot.
	/// </summary>
	private void setspriteName(UISprite spr, object c = null)
	{
		string empty = string.Empty;
		if (c != null)
		{
			empty = "num_02_00";
			spr.spriteName = empty + c;
			spr.MakePixelPerfect();
		}
		else
		{
			spr.spriteName = string.Empty;
		}
	}

	private void setZero()
	{
		foreach (UISprite ran in rans)
		{
			ran.spriteName = string.Empty;
		}
	}

	/// <summary>
	/// Returns the challenge cap from medals with state 1 whose names start with str: gold 20,
	/// silver 18, copper 15, otherwise 10. The &lt;= checks stop a lower tier replacing a higher
	/// one, so the best active tier wins whatever the list order.
	/// </summary>
	private int getmedalsOk(string str)
	{
		long num = TimeIni.SP.currentTime;
		int num2 = 10;
		if (CacheManager.SP.userVo.medals.Count <= 0)
		{
			return num2;
		}
		foreach (MedalVo medal in CacheManager.SP.userVo.medals)
		{
			if (medal.state != 1)
			{
				continue;
			}
			if (medal.medal == str + "_GOLD_Forever")
			{
				num2 = 20;
			}
			else if (medal.medal == str + "_GOLD_30D")
			{
				// A timed medal counts only while currentTime is before startsec + dueSec: current
				// 1000, start 400, due 700 gives -100, still active.
				if (num - medal.startsec - medal.dueSec < 0)
				{
					num2 = 20;
				}
			}
			else if (medal.medal == str + "_SILVER_Forever")
			{
				if (num2 <= 18)
				{
					num2 = 18;
				}
			}
			else if (medal.medal == str + "_SILVER_30D")
			{
				if (num - medal.startsec - medal.dueSec < 0 && num2 <= 18)
				{
					num2 = 18;
				}
			}
			else if (medal.medal == str + "_COPPER_Forever")
			{
				if (num2 <= 15)
				{
					num2 = 15;
				}
			}
			else if (medal.medal == str + "_COPPER_30D" && num - medal.startsec - medal.dueSec < 0 && num2 <= 15)
			{
				num2 = 15;
			}
		}
		return num2;
	}

	private void OnClik(GameObject obj)
	{
		// Turns off the 3D camera's blur before any button's action.
		if (GameAppCs.SP != null)
		{
			GameAppCs.SP.CameraFor3D.gameObject.GetComponent<BlurEffect>().enabled = false;
		}
		if (obj == receiveBtn.gameObject)
		{
			// Entries are cleared before leaving so StartIni rebuilds them on return.
			deleteChilds();
			HttpSendManager.SP.GetCurrentDate();
			GameAppCs.SP.Ui2dManager.ShowUIByName2(reward.NAME, true, 2, true, null);
			(UI_2DManagerCs.SP.getUICs(reward.NAME) as reward).StartIni();
		}
		else if (obj == adjustBtn.gameObject)
		{
			deleteChilds();
			GameAppCs.SP.GotoFormation();
		}
		else if (obj == plusBtn.gameObject)
		{
			// Combined diamonds must exceed 10: 8 + 3 = 11 opens the buy prompt, exactly 10 shows
			// message 5376 instead.
			if (CacheManager.SP.userVo.Diamond + CacheManager.SP.userVo.Diamond_Ustable > 10)
			{
				ShowPop(0);
			}
			else
			{
				ShowPop(1);
			}
		}
	}

	private IEnumerator SetPlusActive()
	{
		// The plus button appears only when no challenges remain.
		if (CacheManager.SP.userVo.ChallgeCount > 0)
		{
			plusBtn.gameObject.SetActive(value: false);
		}
		else
		{
			plusBtn.gameObject.SetActive(value: true);
		}
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// For k 0 builds a positional argument list for popForForma: a marker, the action
	/// RoleAction.buyChallgeCount, a JSON body {"ucode": ...}, three localized texts and a
	/// "challenge" tag. Any other k shows a single message.
	/// </summary>
	private void ShowPop(int k)
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		ArrayList arrayList = new ArrayList();
		if (k == 0)
		{
			arrayList.Add("d");
			arrayList.Add("RoleAction.buyChallgeCount");
			StringBuilder stringBuilder = new StringBuilder();
			JsonWriter jsonWriter = new JsonWriter(stringBuilder);
			jsonWriter.WriteObjectStart();
			jsonWriter.WritePropertyName("ucode");
			jsonWriter.Write(CacheManager.SP.userVo.ucode);
			jsonWriter.WriteObjectEnd();
			string item = stringBuilder.ToString();
			arrayList.Add(item);
			string desc = CacheManager.languageConfigMap[localizeStr + "5282"].Desc;
			string desc2 = CacheManager.languageConfigMap[localizeStr + "5278"].Desc;
			string desc3 = CacheManager.languageConfigMap[localizeStr + "5279"].Desc;
			arrayList.Add(desc);
			arrayList.Add(desc2);
			arrayList.Add(desc3);
			arrayList.Add("challenge");
			GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, arrayList);
		}
		else
		{
			string desc4 = CacheManager.languageConfigMap[localizeStr + "5376"].Desc;
			HttpSendManager.SP.SinglePop(desc4);
		}
	}

	/// <summary>
	/// Starts at 1 because entry 0 is the player's own rank; entry i is named everyrole i and
	/// placed by getNowPos.
	/// </summary>
	private void Generate()
	{
		for (int i = 1; i < warReportData.SP.challengeRoles.Count; i++)
		{
			role = UnityEngine.Object.Instantiate(everyrole, node.transform.localPosition, node.transform.rotation) as everyRoles;
			role.name = "everyrole" + i;
			role.transform.parent = node.transform;
			role.transform.localScale = node.transform.localScale;
			role.transform.localPosition = getNowPos(i);
			role.Data = warReportData.SP.challengeRoles[i];
			role.StartIni();
			objs.Add(role.gameObject);
		}
	}

	/// <summary>
	/// Two columns, rows 190 apart from y -25: odd i at x 0, even i at x 790. i=1 and i=2 share the
	/// top row; i=3 gives (0, -215), i=4 gives (790, -215).
	/// </summary>
	private Vector3 getNowPos(int i = 1)
	{
		Vector3 position = node.transform.localPosition;
		if (i % 2 == 0)
		{
			position.x = 790f;
			position.y = -25f - 190f * (float)(i / 2 - 1);
		}
		else
		{
			position.x = 0f;
			position.y = -25f - 190f * (float)((i - 1) / 2);
		}
		return position;
	}

	private void localset()
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		UILabel component = base.transform.Find("Sprite/Label").GetComponent<UILabel>();
		UILabel componentInChildren = receiveBtn.GetComponentInChildren<UILabel>();
		UILabel componentInChildren2 = adjustBtn.GetComponentInChildren<UILabel>();
		UILabel component2 = base.transform.Find("cold/timeIndex").GetComponent<UILabel>();
		component.text = CacheManager.languageConfigMap[localizeStr + "5112"].Desc;
		componentInChildren.text = CacheManager.languageConfigMap[localizeStr + "5113"].Desc;
		componentInChildren2.text = CacheManager.languageConfigMap[localizeStr + "5114"].Desc;
		component2.text = CacheManager.languageConfigMap[localizeStr + "5358"].Desc;
	}

	/// <summary>
	/// Clears first so repeated calls don't stack duplicate entries.
	/// </summary>
	public void StartIni()
	{
		if (initState == 0)
		{
			Ini();
		}
		deleteChilds();
		Generate();
		setMain();
	}

	private void Update()
	{
	}

	public void deleteChilds()
	{
		// DestroyImmediate removes entries at once rather than at frame end, so old entries are
		// gone before Generate adds new ones with the same names. Entries already destroyed
		// elsewhere are skipped.
		if (objs.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < objs.Count; i++)
		{
			if (objs[i] != null)
			{
				UnityEngine.Object.DestroyImmediate(objs[i]);
			}
		}
		objs.Clear();
	}
}
