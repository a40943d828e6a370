/*
 * Runs the main in-game HUD: it finds the screen's buttons when it wakes, wires their click and
 * press handlers in Start, and refreshes labels, badges and timers from CacheManager each time it
 * is enabled. Clicking the arrow button goes through showAct and excut, which alternate between
 * collapsing and expanding the bottom button bar by retiming the buttons' tweens, fading their
 * images and playing the arrow's UIPlayTweens; hid then deactivates the bars or re-shows the quest
 * arrow. Badge objects live in pop, indexed 0 to 6 by the order FindIni adds them, with popok
 * flagging which are shown and childPops holding those that SetPopAct hides and restores with the
 * bar. Several coroutines tick the clock, stamina, online reward and periodic refreshes, and the
 * rest are per-button handlers that open other UIs or send requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LitJson;
using UnityEngine;

public class MainCs : UIBaiscCs
{
	public GameObject arrowButton2;

	public List<GameObject> pop;

	public GameObject button3;

	public GameObject button4;

	public GameObject button5;

	public GameObject button6;

	public GameObject button7;

	public GameObject button8;

	public GameObject mailButton;

	public GameObject chatBtn;

	public GameObject skillBtn;

	public GameObject DnaBtn;

	public GameObject LivenessBtn;

	public GameObject btnOnlineReward;

	public GameObject plusButton;

	public GameObject plusButton2;

	public GameObject tap;

	private Vector3 originPosChat;

	public UILabel coinLabel;

	public UILabel tokenLabel;

	public UILabel tokenLabel2;

	public UILabel exploreLabel;

	public UILabel exploreLabel_1;

	public GameObject addTokenAnima;

	public UISprite exploreSlider;

	public UILabel levelLabel;

	public GameObject rewardSign;

	public UISprite Expslide;

	public UILabel ExpLabel_1;

	public GameObject downa;

	public GameObject righta;

	public UISprite playerIcon;

	private Animator ani;

	private int k;

	/// <summary>
	/// Alternates 0, 1, 0 as excut runs: 0 means the next click collapses the bar, 1 means it
	/// expands it; hid reads it after the tween ends.
	/// </summary>
	private int a;

	public List<SpriteRenderer> shadelist;

	/// <summary>
	/// Time of the last excut run, used by showAct to drop clicks that come less than 600 ms later.
	/// </summary>
	private DateTime last;

	public UILabel chatLabel;

	public GameObject chatScrollView;

	[NonSerialized]
	public List<MainChatItem> chatItemList = new List<MainChatItem>();

	public MainChatItem mainChatItem;

	public UILabel privateChatNum;

	/// <summary>
	/// Vertical step in pixels between stacked chat lines in SetMainChatItem; lines taller than
	/// this push the next line up by the extra height.
	/// </summary>
	private int chatItemSpace = 40;

	private TweenPosition twe3;

	private TweenAlpha twe3a;

	private TweenPosition twe4;

	private TweenAlpha twe4a;

	private TweenPosition twe7;

	private TweenAlpha twe7a;

	private TweenPosition twe8;

	private TweenAlpha twe8a;

	private TweenPosition tweS;

	private TweenAlpha tweSa;

	private TweenPosition tweDna;

	private TweenAlpha tweDnaa;

	private TweenPosition tweMial;

	private TweenAlpha tweMiala;

	private TweenAlpha tweChata;

	private TweenPosition down;

	private TweenPosition right;

	public UILabel wordTime;

	public GameObject levelUp;

	public UILabel powerTime;

	[HideInInspector]
	public int nowPowerTime;

	private UILabel onlineRewardTimeLabel;

	/// <summary>
	/// Badges that SetPopAct hides when the bar collapses and restores when it expands; addPops
	/// keeps entries unique, so their order, and the 1-based keys in tempPopDic, stay stable
	/// between calls.
	/// </summary>
	private List<Transform> childPops = new List<Transform>();

	/// <summary>
	/// Keyed by 1-based position in childPops; records whether each badge was active at the moment
	/// of collapse so expand reactivates only those.
	/// </summary>
	private Dictionary<int, bool> tempPopDic = new Dictionary<int, bool>();

	/// <summary>
	/// Counts first clicks in showAct: while 0 the 600 ms check is skipped, since last still holds
	/// its default value.
	/// </summary>
	private int count;

	private int index;

	private bool isdownShow;

	/// <summary>
	/// Set to 1 after the first OnEnable starts backExpore, so that refresh loop starts only once;
	/// SetExcalmScale also does nothing until it is 1.
	/// </summary>
	private int loc;

	/// <summary>
	/// Call counter shared by every goscale call, whichever badge is passed.
	/// </summary>
	private int cout;

	/// <summary>
	/// One flag per pop entry, 1 when SetpopScale has shown it; its length of 7 matches the seven
	/// entries FindIni adds to pop.
	/// </summary>
	private int[] popok = new int[7];

	public static string NAME = "MainCs";

	/// <summary>
	/// Runs FindIni before anything else because setVersion's siblings and the PlayerFuncManager
	/// registrations below use the button fields it assigns.
	/// </summary>
	private void Awake()
	{
		FindIni();
		setVersion();
		setArrow();
		PlayerFuncManager.SP.InitAddBtn(button3, PlayerFuncManager.BtnName.Ally);
		PlayerFuncManager.SP.InitAddBtn(button4, PlayerFuncManager.BtnName.Shop);
		PlayerFuncManager.SP.InitAddBtn(button5, PlayerFuncManager.BtnName.Quest);
		PlayerFuncManager.SP.InitAddBtn(button6, PlayerFuncManager.BtnName.Combat);
		PlayerFuncManager.SP.InitAddBtn(button7, PlayerFuncManager.BtnName.Army);
		PlayerFuncManager.SP.InitAddBtn(button8, PlayerFuncManager.BtnName.Task);
		PlayerFuncManager.SP.InitAddBtn(mailButton, PlayerFuncManager.BtnName.Email);
		PlayerFuncManager.SP.InitAddBtn(skillBtn, PlayerFuncManager.BtnName.Skill);
		PlayerFuncManager.SP.InitAddBtn(DnaBtn, PlayerFuncManager.BtnName.Dna);
		PlayerFuncManager.SP.InitAddBtn(rewardSign.gameObject, PlayerFuncManager.BtnName.Activity);
	}

	/// <summary>
	/// Resolves scene objects by name and path, so renaming or moving any of them in the hierarchy
	/// breaks this lookup; it also fills pop and caches the tween components that getsetTween
	/// retimes.
	/// </summary>
	private void FindIni()
	{
		shadelist.Add(base.transform.Find("BottomRightAnchor/Ani").GetComponent<SpriteRenderer>());
		button3 = GameObject.Find("Button3");
		button4 = GameObject.Find("Button4");
		button5 = GameObject.Find("Button5");
		button6 = GameObject.Find("Button6");
		button7 = GameObject.Find("Button7");
		button8 = GameObject.Find("Button8");
		skillBtn = GameObject.Find("down/skillBtn");
		DnaBtn = GameObject.Find("DNABtn");
		mailButton = GameObject.Find("MailButton");
		chatBtn = GameObject.Find("ChatSprite");
		rewardSign = GameObject.Find("RewardSign");
		LivenessBtn = base.transform.Find("TopLeftAnchor/LivenessBtn").gameObject;
		downa = GameObject.Find("downBtns/down");
		righta = GameObject.Find("downBtns/right");
		btnOnlineReward = base.gameObject.transform.FindChild("TopLeftAnchor/OnlineRewardBtn").gameObject;
		onlineRewardTimeLabel = btnOnlineReward.transform.FindChild("TimeLabel").GetComponent<UILabel>();
		// The order of these Adds fixes the indices SetpopScale uses, counting from an empty list:
		// 0 button3 badge, 1 chat label, 2 mail badge, 3 button8 badge, 4 button5 badge, 5 button7
		// badge, 6 reward sign badge.
		pop.Add(button3.transform.Find("pop").gameObject);
		pop.Add(chatScrollView.transform.parent.Find("ChatSprite/Label").gameObject);
		pop.Add(mailButton.transform.Find("pop").gameObject);
		pop.Add(button8.transform.Find("pop").gameObject);
		pop.Add(button5.transform.Find("pop").gameObject);
		pop.Add(button7.transform.Find("pop").gameObject);
		pop.Add(rewardSign.transform.Find("pop").gameObject);
		// Starts with every button image fully opaque, matching the expanded bar.
		getsetAlpha(1);
		twe3 = button3.gameObject.GetComponentInChildren<TweenPosition>();
		twe3a = button3.gameObject.GetComponentInChildren<TweenAlpha>();
		twe4 = button4.gameObject.GetComponentInChildren<TweenPosition>();
		twe4a = button4.gameObject.GetComponentInChildren<TweenAlpha>();
		twe7 = button7.gameObject.GetComponentInChildren<TweenPosition>();
		twe7a = button7.gameObject.GetComponentInChildren<TweenAlpha>();
		twe8 = button6.gameObject.GetComponentInChildren<TweenPosition>();
		twe8a = button6.gameObject.GetComponentInChildren<TweenAlpha>();
		tweS = skillBtn.gameObject.GetComponent<TweenPosition>();
		tweSa = skillBtn.gameObject.GetComponentInChildren<TweenAlpha>();
		tweDna = DnaBtn.gameObject.GetComponent<TweenPosition>();
		tweDnaa = DnaBtn.gameObject.GetComponentInChildren<TweenAlpha>();
		tweMial = mailButton.gameObject.GetComponent<TweenPosition>();
		tweMiala = mailButton.gameObject.GetComponent<TweenAlpha>();
		tweChata = chatScrollView.transform.parent.gameObject.GetComponent<TweenAlpha>();
		down = downa.GetComponent<TweenPosition>();
		right = righta.GetComponent<TweenPosition>();
	}

	/// <summary>
	/// Does nothing unless a child named "Ani(Clone)(Clone)" exists next to the arrow. Otherwise,
	/// if Ani still has a sprite and nothing is cached yet, a copy of it is stored in
	/// CacheManager.SP.mainArrow; if Ani has lost its sprite and a cached copy exists, Ani's
	/// animation parts are removed and a fresh instance of the cache takes its place.
	/// </summary>
	private void setArrow()
	{
		GameObject gameObject = arrowButton2.transform.parent.Find("Ani").gameObject;
		if (arrowButton2.transform.parent.Find("Ani(Clone)(Clone)") == null)
		{
			return;
		}
		if (CacheManager.SP.mainArrow == null && gameObject.GetComponent<SpriteRenderer>().sprite != null)
		{
			UnityEngine.Object mainArrow = UnityEngine.Object.Instantiate(gameObject);
			CacheManager.SP.mainArrow = mainArrow;
		}
		if (gameObject.GetComponent<SpriteRenderer>().sprite == null && CacheManager.SP.mainArrow != null)
		{
			UIPlayTween[] componentsInChildren = arrowButton2.gameObject.GetComponentsInChildren<UIPlayTween>();
			UnityEngine.Object.Destroy(gameObject.GetComponent<Animator>());
			UnityEngine.Object.Destroy(gameObject.GetComponent<SpriteRenderer>());
			UnityEngine.Object.Destroy(gameObject.GetComponent<TweenScale>());
			GameObject gameObject2 = CacheManager.SP.mainArrow as GameObject;
			GameObject gameObject3 = UnityEngine.Object.Instantiate(gameObject2) as GameObject;
			// Parenting under Ani first and zeroing localPosition puts the copy exactly on Ani;
			// setting transform.parent again keeps the world position, so the copy stays there as
			// Ani's sibling.
			gameObject3.transform.parent = gameObject.transform;
			gameObject3.transform.localPosition = Vector3.zero;
			gameObject3.transform.localScale = gameObject.transform.localScale;
			gameObject3.transform.parent = gameObject.transform.parent;
			UIPlayTween[] array = componentsInChildren;
			// Only the first UIPlayTween aimed at the old Ani is pointed at the copy; the loop
			// stops there.
			foreach (UIPlayTween uIPlayTween in array)
			{
				if (uIPlayTween.tweenTarget == gameObject)
				{
					uIPlayTween.tweenTarget = gameObject3;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets tween timings for the next bar animation and shows or hides remembered badges via
	/// SetPopAct. With index 0 (collapse) the buttons move for 0.3 s with no delay and the
	/// down/right bars wait 0.3 s, so they start when the buttons finish; with index 1 (expand) the
	/// bars move first for 0.2 s and the buttons wait 0.2 s to follow them. It always returns 1,
	/// which excut checks before playing tweens.
	/// </summary>
	private int getsetTween(int index)
	{
		if (index == 0)
		{
			SetPopAct(false);
			twe3.duration = 0.3f;
			twe3.delay = 0f;
			twe4.duration = 0.3f;
			twe4.delay = 0f;
			twe7.duration = 0.3f;
			twe7.delay = 0f;
			twe8.duration = 0.3f;
			twe8.delay = 0f;
			tweS.duration = 0.3f;
			tweS.delay = 0f;
			tweMial.duration = 0.3f;
			tweMial.delay = 0f;
			tweDna.duration = 0.3f;
			tweDna.delay = 0f;
			down.duration = 0.2f;
			down.delay = 0.3f;
			right.duration = 0.2f;
			right.delay = 0.3f;
			twe7a.delay = 0.05f;
			twe3a.delay = 0.05f;
			twe8a.delay = 0.05f;
			tweSa.delay = 0f;
			tweMiala.delay = 0f;
			tweChata.delay = 0f;
			twe4a.delay = 0f;
			tweDnaa.delay = 0f;
		}
		else
		{
			SetPopAct(true);
			twe3.duration = 0.3f;
			twe3.delay = 0.2f;
			twe4.duration = 0.3f;
			twe4.delay = 0.2f;
			twe7.duration = 0.3f;
			twe7.delay = 0.2f;
			twe8.duration = 0.3f;
			twe8.delay = 0.2f;
			tweS.duration = 0.3f;
			tweS.delay = 0.2f;
			tweMial.duration = 0.3f;
			tweMial.delay = 0.2f;
			tweDna.duration = 0.3f;
			tweDna.delay = 0.2f;
			down.duration = 0.2f;
			down.delay = 0f;
			right.duration = 0.2f;
			right.delay = 0f;
			twe7a.delay = 0.2f;
			twe3a.delay = 0.2f;
			twe8a.delay = 0.2f;
			tweSa.delay = 0.3f;
			tweSa.delay = 0.3f;
			tweMiala.delay = 0.2f;
			tweChata.delay = 0.2f;
			twe4a.delay = 0.3f;
		}
		return 1;
	}

	/// <summary>
	/// Sets Image and ImageDisable alpha on the seven bar buttons: 0 hides them for the collapse,
	/// any other value makes them opaque.
	/// </summary>
	private void getsetAlpha(int ind)
	{
		if (ind == 0)
		{
			button3.transform.Find("Image").GetComponent<UISprite>().alpha = 0f;
			button4.transform.Find("Image").GetComponent<UISprite>().alpha = 0f;
			button7.transform.Find("Image").GetComponent<UISprite>().alpha = 0f;
			button6.transform.Find("Image").GetComponent<UISprite>().alpha = 0f;
			skillBtn.transform.Find("Image").GetComponent<UISprite>().alpha = 0f;
			DnaBtn.transform.Find("Image").GetComponent<UISprite>().alpha = 0f;
			mailButton.transform.Find("Image").GetComponent<UISprite>().alpha = 0f;
			button3.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 0f;
			button4.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 0f;
			button7.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 0f;
			skillBtn.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 0f;
			button6.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 0f;
			DnaBtn.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 0f;
			mailButton.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 0f;
		}
		else
		{
			button3.transform.Find("Image").GetComponent<UISprite>().alpha = 1f;
			button4.transform.Find("Image").GetComponent<UISprite>().alpha = 1f;
			button7.transform.Find("Image").GetComponent<UISprite>().alpha = 1f;
			button6.transform.Find("Image").GetComponent<UISprite>().alpha = 1f;
			skillBtn.transform.Find("Image").GetComponent<UISprite>().alpha = 1f;
			DnaBtn.transform.Find("Image").GetComponent<UISprite>().alpha = 1f;
			mailButton.transform.Find("Image").GetComponent<UISprite>().alpha = 1f;
			button3.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 1f;
			button4.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 1f;
			button7.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 1f;
			skillBtn.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 1f;
			DnaBtn.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 1f;
			button6.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 1f;
			mailButton.transform.Find("ImageDisable").GetComponent<UISprite>().alpha = 1f;
		}
	}

	/// <summary>
	/// Returns 1 when more than 600 ms have passed since da, else 0; for example a click 450 ms
	/// after the last excut yields 0 and is ignored.
	/// </summary>
	private int getIntervelTime(DateTime da)
	{
		DateTime now = DateTime.Now;
		TimeSpan timeSpan = now - da;
		double totalMilliseconds = timeSpan.TotalMilliseconds;
		if (totalMilliseconds > 600.0)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Click handler for the arrow button. The newbie-guide flag flips on every click, including
	/// ones the 600 ms check then drops. The first click runs excut only if it came from
	/// arrowButton2; later clicks run it only after the debounce window.
	/// </summary>
	private void showAct(GameObject obj)
	{
		NewbieGuideManager.Instance.isMainUIBottomShow = !NewbieGuideManager.Instance.isMainUIBottomShow;
		Debug.Log(NewbieGuideManager.Instance.isMainUIBottomShow);
		if (NewbieGuideManager.Instance.isGuide)
		{
			NewbieGuideManager.Instance.ShowMask();
		}
		if (count == 0)
		{
			if (obj == arrowButton2.gameObject)
			{
				excut();
			}
			count++;
		}
		else
		{
			int intervelTime = getIntervelTime(last);
			if (intervelTime == 1)
			{
				excut();
			}
		}
	}

	/// <summary>
	/// Performs one collapse or expand. It stamps last, reactivates both bars so their tweens can
	/// run, applies timings and alpha for the current a, then advances a. After advancing, a of 1
	/// means the bar just collapsed, so the stamina/explore sliders are hidden, the "_1" labels are
	/// made visible and WorldCs floating pops are hidden; a of 0 reverses all three.
	/// </summary>
	private void excut()
	{
		last = DateTime.Now;
		downa.SetActive(true);
		righta.SetActive(true);
		int num = getsetTween(a);
		getsetAlpha(a);
		// The quest arrow is removed when collapsing; it comes back through hid and DelayShowArrow
		// after an expand.
		if (a == 0)
		{
			FreeArrowManager.GetInstance(GameAppCs.SP).RemoveArrow("2");
		}
		a++;
		a %= 2;
		if (a == 0)
		{
			setIsHideExpAndpower(true);
			(UnityEngine.Object.FindObjectOfType(typeof(WorldCs)) as WorldCs).setFloatPopshow(true);
		}
		else
		{
			setIsHideExpAndpower(false);
			(UnityEngine.Object.FindObjectOfType(typeof(WorldCs)) as WorldCs).setFloatPopshow(false);
		}
		if (num == 1)
		{
			UIPlayTween[] componentsInChildren = arrowButton2.gameObject.GetComponentsInChildren<UIPlayTween>();
			// Old onFinished callbacks are cleared first so hid is registered only once per click,
			// on the tween that targets downa.
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].onFinished.Clear();
			}
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				componentsInChildren[j].Play(true);
				if (componentsInChildren[j].tweenTarget == downa)
				{
					EventDelegate item = new EventDelegate(this, "hid");
					componentsInChildren[j].onFinished.Add(item);
				}
			}
		}
	}

	/// <summary>
	/// Runs when the downa tween ends. With a at 1 (bar collapsed) both bars are deactivated;
	/// otherwise the quest arrow is re-evaluated after a half-second delay.
	/// </summary>
	private void hid()
	{
		index++;
		if (a == 1)
		{
			downa.SetActive(false);
			righta.SetActive(false);
		}
		else
		{
			StartCoroutine(DelayShowArrow());
		}
	}

	private IEnumerator DelayShowArrow()
	{
		yield return new WaitForSeconds(0.5f);
		ShowQuestArrow();
	}

	/// <summary>
	/// With en false, records each badge's active state under its 1-based position and deactivates
	/// the active ones; with en true, reactivates only badges recorded as active. isdownShow
	/// mirrors en and gates the genius badge refresh in backExpore.
	/// </summary>
	private void SetPopAct(bool en)
	{
		isdownShow = en;
		int num = 0;
		foreach (Transform childPop in childPops)
		{
			num++;
			if (!en)
			{
				tempPopDic[num] = childPop.gameObject.activeSelf;
				if (tempPopDic[num])
				{
					childPop.gameObject.SetActive(false);
				}
			}
			else if (tempPopDic != null && tempPopDic.ContainsKey(num) && tempPopDic[num])
			{
				childPop.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Passing true shows the sliders and the explore label while making the two "_1" labels
	/// transparent; false does the opposite.
	/// </summary>
	private void setIsHideExpAndpower(bool en)
	{
		Expslide.gameObject.SetActive(en);
		exploreSlider.gameObject.SetActive(en);
		exploreLabel.gameObject.SetActive(en);
		if (en)
		{
			ExpLabel_1.alpha = 0f;
			exploreLabel_1.alpha = 0f;
		}
		else
		{
			ExpLabel_1.alpha = 1f;
			exploreLabel_1.alpha = 1f;
		}
	}

	private void setVersion()
	{
		UILabel component = base.transform.Find("BottomRightAnchor/downsha/Label").GetComponent<UILabel>();
		component.text = GameAppCs.APP_VERSION;
	}

	/// <summary>
	/// Appends ga only if it is not already in childPops, keeping the list free of duplicates.
	/// </summary>
	private void addPops(Transform ga)
	{
		Transform transform = childPops.Where((Transform p) => p == ga).FirstOrDefault();
		if (transform == null)
		{
			childPops.Add(ga);
		}
	}

	/// <summary>
	/// Scales each non-null renderer in shadelist to 1 when t is positive and to 0.001 otherwise,
	/// so they vanish visually while staying active. If the list is empty, it is first filled with
	/// the two renderers found by path.
	/// </summary>
	public void setFPS(int t)
	{
		if (shadelist.Count == 0)
		{
			shadelist.Add(base.transform.Find("TopLeftAnchor/Info/Diamond/Icon").GetComponent<SpriteRenderer>());
			shadelist.Add(base.transform.Find("BottomRightAnchor/Ani").GetComponent<SpriteRenderer>());
		}
		for (int i = 0; i < shadelist.Count; i++)
		{
			if (shadelist[i] != null)
			{
				if (t > 0)
				{
					shadelist[i].transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					shadelist[i].transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
				}
			}
		}
	}

	/// <summary>
	/// Registers one click handler per button and the enlarge-on-press handler for the bar buttons.
	/// The player icon sprite is picked by Roletype 0, 1 or 2; any other value leaves the icon's
	/// current sprite.
	/// </summary>
	private void Start()
	{
		UIEventListener.Get(arrowButton2.gameObject).onClick = showAct;
		UIEventListener.Get(button3.gameObject).onClick = communityInfo;
		UIEventListener.Get(button4.gameObject).onClick = storeInfo;
		UIEventListener.Get(button5.gameObject).onClick = exploreInfo;
		UIEventListener.Get(button6.gameObject).onClick = pvpInfo;
		UIEventListener.Get(button7.gameObject).onClick = armyInfo;
		UIEventListener.Get(button8.gameObject).onClick = taskInfo;
		UIEventListener.Get(mailButton.gameObject).onClick = mailInfo;
		UIEventListener.Get(chatScrollView.transform.parent.gameObject).onClick = chatInfo;
		UIEventListener.Get(plusButton.gameObject).onClick = shopInfo;
		UIEventListener.Get(plusButton2.gameObject).onClick = addExploreInfo;
		UIEventListener.Get(skillBtn.gameObject).onClick = skillInfo;
		UIEventListener.Get(DnaBtn.gameObject).onClick = dnaInfo;
		UIEventListener.Get(LivenessBtn).onClick = LiveInfo;
		UIEventListener.Get(btnOnlineReward).onClick = OnlineClick;
		UIEventListener.Get(button3.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(button4.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(button5.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(button6.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(button7.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(button8.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(skillBtn.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(DnaBtn.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(mailButton.gameObject).onPress = scaleUpChildSprite;
		UIEventListener.Get(rewardSign.gameObject).onClick = rewardsignInfo;
		UIEventListener.Get(playerIcon.gameObject).onClick = playerinfo;
		if (CacheManager.SP.userVo.Roletype == 0)
		{
			playerIcon.spriteName = "Public_01_033";
		}
		else if (CacheManager.SP.userVo.Roletype == 1)
		{
			playerIcon.spriteName = "Public_01_031";
		}
		else if (CacheManager.SP.userVo.Roletype == 2)
		{
			playerIcon.spriteName = "Public_01_078";
		}
		NewbieGuideManager.Instance.isMainUIBottomShow = true;
	}

	private void Update()
	{
	}

	/// <summary>
	/// Shows quest arrow "2" beside button5 only when this user's PlayerPrefs key exists, no guide
	/// is running, task data has arrived and battle level is exactly 6. A stored value of "show"
	/// adds the arrow, deferring it until the login progress finishes if loading; any other stored
	/// value removes it. exploreInfo writes "hide" once the player taps explore.
	/// </summary>
	private void ShowQuestArrow()
	{
		if (PlayerPrefs.HasKey(CacheManager.SP.userVo.ucode + "quest_arrow") && !NewbieGuideManager.Instance.isGuide && TaskManager.SP.databack && CacheManager.SP.userVo.Battlelevel == 6)
		{
			string text = PlayerPrefs.GetString(CacheManager.SP.userVo.ucode + "quest_arrow");
			if (PlayerPrefs.GetString(CacheManager.SP.userVo.ucode + "quest_arrow") == "show")
			{
				if (LoginProgress.isLoading)
				{
					GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(delegate
					{
						FreeArrowManager.GetInstance(GameAppCs.SP).AddArrow("2", button5.transform.position, FreeArrowManager.Direction.LEFT, new Vector3(0f, 100f, 0f));
					});
				}
				else
				{
					FreeArrowManager.GetInstance(GameAppCs.SP).AddArrow("2", button5.transform.position, FreeArrowManager.Direction.LEFT, new Vector3(0f, 100f, 0f));
				}
			}
			else
			{
				FreeArrowManager.GetInstance(GameAppCs.SP).RemoveArrow("2");
			}
		}
	}

	/// <summary>
	/// Refreshes the whole HUD each time the screen is enabled, and starts the clock, guide and
	/// stamina coroutines again.
	/// </summary>
	private void OnEnable()
	{
		ShowQuestArrow();
		if (CacheManager.SP.isNeedShowTap)
		{
			tap.SetActive(true);
		}
		else
		{
			tap.SetActive(false);
		}
		ShowLevelUpFun();
		PlayerFuncManager.SP.ShowBtnWhenMainCsEnable();
		HttpSendManager.SP.getExploreNum(false);
		if (loc == 0)
		{
			StartCoroutine(backExpore());
			loc = 1;
		}
		// setValueIni clears every badge through SetpopScale(-1), so the individual SetpopScale
		// calls below must come after it to re-show the right ones.
		setValueIni();
		StartCoroutine(GuidMainUI());
		StartCoroutine(UpdateWordTime());
		if (BubbleManager.SP.friendCount > 0)
		{
			SetpopScale(0, true);
		}
		else
		{
			SetpopScale(0);
		}
		if (TaskManager.SP.GetCompleteTaskCount() > 0)
		{
			SetpopScale(3, true);
		}
		else
		{
			SetpopScale(3);
		}
		if (TaskManager.SP.GetHaveBattleTask())
		{
			SetpopScale(4, true);
		}
		else
		{
			SetpopScale(4);
		}
		// Badge 5 shows when any collected weapon still has fresh equal to 0.
		if (CacheManager.SP.worldVo.weaponsGet.Where((EquipVo p) => p.fresh == 0).FirstOrDefault() != null)
		{
			SetpopScale(5, true);
		}
		else
		{
			SetpopScale(5);
		}
		if (CacheManager.SP.ActivityVo_Cache.Count > 0)
		{
			SetpopScale(6, true);
		}
		else
		{
			SetpopScale(6);
		}
		if (ChatManager.SP.isHaveWorldChat)
		{
			ChatShake();
		}
		// The stamina countdown runs only while explore points are below the maximum; otherwise
		// the label is set straight to zeros.
		if (CacheManager.SP.userVo.Explorenum < CacheManager.SP.userVo.MaxExploreNum)
		{
			StartCoroutine(UpdatePowerTime());
		}
		else
		{
			powerTime.text = CacheManager.languageConfigMap["5453"].Desc + "00:00:00";
		}
		StartOnlineRewardUpdate();
		addTokenAnima.GetComponent<TweenScale>().ResetToBeginning();
		addTokenAnima.GetComponent<TweenScale>().PlayForward();
		addTokenAnima.GetComponent<TweenAlpha>().ResetToBeginning();
		addTokenAnima.GetComponent<TweenAlpha>().PlayForward();
		SetMainChatItem();
		// The chat panel is hidden while the main task code is between 1 and 24 inclusive; a code
		// of 0 or above 24 shows it.
		if (CacheManager.SP.taskVo.mainTask.taskcode <= 24 && CacheManager.SP.taskVo.mainTask.taskcode != 0)
		{
			chatScrollView.transform.parent.gameObject.SetActive(false);
		}
		else if (!chatScrollView.transform.parent.gameObject.activeSelf)
		{
			chatScrollView.transform.parent.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Consumes GameAppCs.SP.isLevelUp so the level-up effect plays once; if the loading progress
	/// object is still active, LevelUpFun is queued as its event handler instead of running now.
	/// </summary>
	public void ShowLevelUpFun()
	{
		if (GameAppCs.SP.isLevelUp)
		{
			GameAppCs.SP.isLevelUp = false;
			if (GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf)
			{
				GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(LevelUpFun);
			}
			else
			{
				LevelUpFun();
			}
		}
	}

	/// <summary>
	/// The label first shows the previous level (Battlelevel minus 1) while the levelUp object
	/// plays, then showAdds receives the new level.
	/// </summary>
	private void LevelUpFun()
	{
		levelLabel.text = string.Empty + (CacheManager.SP.userVo.Battlelevel - 1);
		levelUp.SetActive(true);
		StartCoroutine(showAdds(CacheManager.SP.userVo.Battlelevel));
	}

	/// <summary>
	/// Waits one frame, then only at level 12 builds a picture object from a copy of button8's
	/// background. The UISprite is destroyed, which Unity defers to the end of the frame, and a
	/// UITexture is added in its place. The object starts at 0.001 scale at this transform's origin
	/// so it stays invisible until its texture loads, from the local cache folder if present or
	/// otherwise downloaded.
	/// </summary>
	private IEnumerator showAdds(int level)
	{
		yield return null;
		if (level == 12)
		{
			UISprite Sprite = button8.transform.Find("Background").GetComponent<UISprite>();
			UISprite UISprite2 = UnityEngine.Object.Instantiate(Sprite) as UISprite;
			GameObject PicObject = UISprite2.gameObject;
			UnityEngine.Object.Destroy(UISprite2);
			UITexture Pictex = PicObject.AddComponent<UITexture>();
			yield return new WaitForSeconds(0.1f);
			Pictex.transform.localScale = 0.001f * Vector3.one;
			PicObject.transform.parent = base.transform;
			Pictex.transform.localPosition = new Vector3(0f, 0f, 0f);
			string picName = LoadManager.SP.getUrl_PicName("base");
			string localPath = RewardUI.ACTIVITY_PICTURES_FOLDER + "/" + picName;
			if (FileManager.Exist(localPath))
			{
				GameAppCs.SP.GetlocalDirect(localPath, Pictex);
			}
			else
			{
				StartCoroutine(GetWebImage(GameAppCs.SP.ImageServerDownPath + "/" + picName, Pictex, picName));
			}
			StartCoroutine(isAddPic(Pictex));
		}
	}

	/// <summary>
	/// The texture is assigned before the error check, so the widget gets whatever WWW produced;
	/// only a download without error is encoded to PNG and written into the cache folder, creating
	/// the folder if needed, so later runs load it locally.
	/// </summary>
	private IEnumerator GetWebImage(string url, UITexture tex, string picName)
	{
		WWW www = new WWW(url);
		yield return www;
		tex.mainTexture = www.texture;
		if (!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		byte[] pictureByte = www.texture.EncodeToPNG();
		if (!Directory.Exists(RewardUI.ACTIVITY_PICTURES_FOLDER))
		{
			Directory.CreateDirectory(RewardUI.ACTIVITY_PICTURES_FOLDER);
		}
		FileManager.CreateModelFile(RewardUI.ACTIVITY_PICTURES_FOLDER, picName, pictureByte, pictureByte.Length);
	}

	/// <summary>
	/// Polls every frame until the texture arrives, then restores full scale, sizes the widget to
	/// the image and adds two captions cloned from powerTime at x -650 and y 0 and -50. After 0.8 s
	/// the picture flies to the reward sign.
	/// </summary>
	private IEnumerator isAddPic(UITexture tex)
	{
		while (true)
		{
			if (tex.mainTexture != null)
			{
				tex.transform.localScale = Vector3.one;
				tex.MakePixelPerfect();
				UILabel UIl = UnityEngine.Object.Instantiate(powerTime) as UILabel;
				UILabel UIl2 = UnityEngine.Object.Instantiate(powerTime) as UILabel;
				UIl.fontSize = 33;
				UIl2.fontSize = 33;
				UIl.transform.parent = tex.transform;
				UIl2.transform.parent = tex.transform;
				UIl.transform.localPosition = new Vector3(-650f, 0f, 0f);
				UIl2.transform.localPosition = new Vector3(-650f, -50f, 0f);
				UIl.text = CacheManager.languageConfigMap["5546"].Desc;
				UIl2.text = CacheManager.languageConfigMap["5548"].Desc;
				yield return new WaitForSeconds(0.8f);
				StartCoroutine(Flyanimation(tex));
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Moves the picture by a tenth of its starting offset each frame and scales it by the
	/// remaining horizontal fraction. With the reward sign still, the fraction goes 1.0, 0.9 … 0.2
	/// over nine moves, then 0.1 falls below 0.15 and the UITexture is destroyed. Progress is
	/// measured on x only.
	/// </summary>
	private IEnumerator Flyanimation(UITexture tex)
	{
		Vector3 vec = rewardSign.transform.position - tex.transform.position;
		while (true)
		{
			Vector3 now = rewardSign.transform.position - tex.transform.position;
			if (now.x / vec.x < 0.15f)
			{
				UnityEngine.Object.DestroyImmediate(tex);
				break;
			}
			tex.transform.position = tex.transform.position + vec * 0.1f;
			tex.transform.localScale = now.x / vec.x * Vector3.one;
			yield return null;
		}
	}

	/// <summary>
	/// After half a second, if a guide is running and the task manager asks for the next step, the
	/// mask is hidden and the step set to 2; in guide 12 the quest is started and the step advanced
	/// to 3.
	/// </summary>
	private IEnumerator GuidMainUI()
	{
		yield return new WaitForSeconds(0.5f);
		if (NewbieGuideManager.Instance.isGuide && TaskManager.SP.needGoStep)
		{
			NewbieGuideManager.Instance.HideMask();
			NewbieGuideManager.Instance.stepID = 2;
			if (NewbieGuideManager.Instance.newbieGuideID == 12 && NewbieGuideManager.Instance.stepID == 2)
			{
				NewbieGuide_12.Instance.StartQuest();
				NewbieGuideManager.Instance.stepID = 3;
			}
		}
	}

	public void ChatShake()
	{
		ChatManager.SP.isHaveWorldChat = false;
	}

	public void StartOnlineRewardUpdate()
	{
		StartCoroutine(UpdateOnlineRewardTime());
	}

	/// <summary>
	/// Dims the online reward background to alpha 0.2, then ticks once a second. With a running
	/// timer it shows hours:minutes:seconds and subtracts one second from the cached remaining time
	/// itself, so the countdown lives in CacheManager. The first tick at zero or below restores
	/// full alpha and shows the ready text, and isColorChanged stops that being reapplied every
	/// second.
	/// </summary>
	private IEnumerator UpdateOnlineRewardTime()
	{
		bool isColorChanged = false;
		UISprite bacground = btnOnlineReward.transform.FindChild("Background").GetComponent<UISprite>();
		Color oriColor = bacground.color;
		bacground.color = new Color(oriColor.r, oriColor.g, oriColor.b, 0.2f);
		while (true)
		{
			if (CacheManager.SP.userVo.OnlineRewardStep == 0)
			{
				onlineRewardTimeLabel.text = string.Empty;
			}
			else if (CacheManager.SP.userVo.OnlineRewardRemainSec.TotalSeconds > 0.0)
			{
				// Hours leaves out whole days, so 3725 s shows as 01:02:05 and a span of 25 hours
				// would show 01.
				onlineRewardTimeLabel.text = CacheManager.SP.userVo.OnlineRewardRemainSec.Hours.ToString().PadLeft(2, '0') + ":" + CacheManager.SP.userVo.OnlineRewardRemainSec.Minutes.ToString().PadLeft(2, '0') + ":" + CacheManager.SP.userVo.OnlineRewardRemainSec.Seconds.ToString().PadLeft(2, '0');
				isColorChanged = false;
				CacheManager.SP.userVo.OnlineRewardRemainSec -= new TimeSpan(0, 0, 1);
			}
			else if (!isColorChanged)
			{
				isColorChanged = true;
				bacground.color = new Color(oriColor.r, oriColor.g, oriColor.b, 1f);
				onlineRewardTimeLabel.text = CacheManager.languageConfigMap["5517"].Desc;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Each second, while explore points are below the maximum, formats PowerRegain seconds as
	/// hh:mm:ss. For 3725 s: hour = 1, minutes = (int)(62.08 - 60) = 2, seconds = 3725 - 3600 - 120
	/// = 5, giving "01:02:05". Once points reach the maximum it writes zeros and ends.
	/// </summary>
	private IEnumerator UpdatePowerTime()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (CacheManager.SP.userVo.Explorenum < CacheManager.SP.userVo.MaxExploreNum)
			{
				int hour = (int)((float)CacheManager.SP.userVo.PowerRegain / 60f / 60f);
				int num = (int)((float)CacheManager.SP.userVo.PowerRegain / 60f - (float)hour * 60f);
				int num2 = (int)((float)CacheManager.SP.userVo.PowerRegain - (float)hour * 60f * 60f - (float)num * 60f);
				string text = string.Empty + hour;
				string text2 = string.Empty + num;
				string text3 = string.Empty + num2;
				if (hour < 10)
				{
					text = "0" + text;
				}
				if (num < 10)
				{
					text2 = "0" + text2;
				}
				if (num2 < 10)
				{
					text3 = "0" + text3;
				}
				powerTime.text = CacheManager.languageConfigMap["5453"].Desc + text + ":" + text2 + ":" + text3;
				continue;
			}
			powerTime.text = CacheManager.languageConfigMap["5453"].Desc + "00:00:00";
			break;
		}
	}

	/// <summary>
	/// Refreshes the clock every 10 seconds; only the minute is zero-padded, so 9:05 shows as "Time
	/// 9:05".
	/// </summary>
	private IEnumerator UpdateWordTime()
	{
		while (true)
		{
			DateTime temp = DateTime.Now;
			if (temp.Minute < 10)
			{
				wordTime.text = "Time " + temp.Hour + ":0" + temp.Minute;
			}
			else
			{
				wordTime.text = "Time " + temp.Hour + ":" + temp.Minute;
			}
			yield return new WaitForSeconds(10f);
		}
	}

	private void setValueIni()
	{
		firset();
		SetpopScale(-1);
	}

	private void firset()
	{
		k = CacheManager.SP.userVo.Roletype;
		setMoneyLabels();
		setExploreValue();
		setActiveShould();
		setGeniusPop();
		setLevelValue();
	}

	/// <summary>
	/// Type -1 hides every badge and clears popok, then re-shows the chat badge when private chats
	/// are waiting. Any other type touches only the entry at that index: with _bool true it is
	/// activated, its count label filled where the type has one, and it is flagged in popok;
	/// otherwise it is hidden and unflagged. A type outside 0 to pop.Count-1 changes nothing.
	/// </summary>
	public void SetpopScale(int type, bool _bool = false)
	{
		if (type == -1)
		{
			for (int i = 0; i < pop.Count; i++)
			{
				pop[i].gameObject.SetActive(false);
				popok[i] = 0;
			}
			if (ChatManager.SP.privateChatNum > 0)
			{
				SetpopScale(1, true);
			}
			return;
		}
		for (int j = 0; j < pop.Count; j++)
		{
			if (j != type)
			{
				continue;
			}
			if (_bool)
			{
				pop[j].gameObject.SetActive(true);
				// Badges 0 and 5 are added to childPops so they follow the bar's hide and restore;
				// index 1 is itself a label, so its text is set directly rather than through a
				// "Label" child.
				if (type == 0)
				{
					pop[j].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty + BubbleManager.SP.friendCount;
					addPops(pop[j].transform);
				}
				else if (type == 1)
				{
					pop[j].GetComponent<UILabel>().text = string.Empty + ChatManager.SP.privateChatNum;
				}
				else if (type == 2)
				{
					pop[j].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty + BubbleManager.SP.mailCount;
				}
				else if (type == 3)
				{
					pop[j].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty + TaskManager.SP.GetCompleteTaskCount();
				}
				else if (type == 5)
				{
					addPops(pop[j].transform);
				}
				else if (type == 6)
				{
					pop[j].transform.localScale = Vector3.one;
				}
				popok[j] = 1;
			}
			else
			{
				pop[j].gameObject.SetActive(false);
				popok[j] = 0;
			}
		}
	}

	/// <summary>
	/// Only after the first OnEnable has set loc, passes every flagged badge to goscale.
	/// </summary>
	private void SetExcalmScale()
	{
		if (loc != 1)
		{
			return;
		}
		for (int i = 0; i < popok.Length; i++)
		{
			if (popok[i] == 1)
			{
				goscale(pop[i]);
			}
		}
	}

	/// <summary>
	/// Because cout is shared, every fifth goscale call overall, whichever badge it receives,
	/// enlarges that badge to 1.5 and restarts the count.
	/// </summary>
	private void goscale(GameObject obj)
	{
		cout++;
		if (cout == 5)
		{
			cout = 0;
			obj.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
		}
		else if (cout == 0)
		{
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public void setMoneyLabels()
	{
		coinLabel.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
		// N0 adds the current culture's group separators and drops decimals, so 12345 shows as
		// "12,345" under an English culture.
		tokenLabel.text = string.Format("{0:N0}", CacheManager.SP.userVo.Diamond);
		tokenLabel2.text = string.Format("{0:N0}", CacheManager.SP.userVo.Diamond_Ustable);
	}

	/// <summary>
	/// Refreshes activity, level and explore values every 2 seconds; the genius badge is refreshed
	/// only while isdownShow is true, which SetPopAct sets on expand.
	/// </summary>
	public IEnumerator backExpore()
	{
		while (true)
		{
			setActiveShould();
			setLevelValue();
			setExploreValue();
			if (isdownShow)
			{
				setGeniusPop();
			}
			yield return new WaitForSeconds(2f);
		}
	}

	/// <summary>
	/// The activity badge shows if any of the five reward boxes is unclaimed (0) and active_num has
	/// reached its threshold of 20, 40, 60, 80 or 100. For example, active_num 45 with box_1
	/// claimed and box_2 at 0 shows it.
	/// </summary>
	public void setActiveShould()
	{
		numPercent component = LivenessBtn.transform.Find("num").GetComponent<numPercent>();
		component.setPercent(CacheManager.SP.taskVo.active.active_num);
		GameObject gameObject = LivenessBtn.transform.Find("pop").gameObject;
		gameObject.SetActive(false);
		if (CacheManager.SP.taskVo.active.box_1 == 0 && CacheManager.SP.taskVo.active.active_num >= 20)
		{
			gameObject.SetActive(true);
		}
		if (CacheManager.SP.taskVo.active.box_2 == 0 && CacheManager.SP.taskVo.active.active_num >= 40)
		{
			gameObject.SetActive(true);
		}
		if (CacheManager.SP.taskVo.active.box_3 == 0 && CacheManager.SP.taskVo.active.active_num >= 60)
		{
			gameObject.SetActive(true);
		}
		if (CacheManager.SP.taskVo.active.box_4 == 0 && CacheManager.SP.taskVo.active.active_num >= 80)
		{
			gameObject.SetActive(true);
		}
		if (CacheManager.SP.taskVo.active.box_5 == 0 && CacheManager.SP.taskVo.active.active_num >= 100)
		{
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The plus button appears only when no explore points remain, and the slider fills with
	/// current over maximum, so 3 of 12 fills a quarter.
	/// </summary>
	public void setExploreValue()
	{
		exploreLabel.text = string.Empty + CacheManager.SP.userVo.Explorenum + "/" + CacheManager.SP.userVo.MaxExploreNum;
		exploreLabel_1.text = exploreLabel.text;
		if (CacheManager.SP.userVo.Explorenum == 0)
		{
			if (plusButton2 != null)
			{
				plusButton2.SetActive(true);
			}
		}
		else if (plusButton2 != null)
		{
			plusButton2.SetActive(false);
		}
		float num = (float)CacheManager.SP.userVo.Explorenum / (float)CacheManager.SP.userVo.MaxExploreNum;
		exploreSlider.fillAmount = num;
	}

	/// <summary>
	/// Above level 5, available points are (level - 5) / 2 + 1 with integer division minus points
	/// used. Levels 6, 7, 8 and 9 give 1, 2, 2 and 3. The badge shows that count when positive and
	/// joins childPops.
	/// </summary>
	private void setGeniusPop()
	{
		Transform transform = skillBtn.transform.Find("pop");
		if (CacheManager.SP.userVo.Battlelevel - 5 > 0)
		{
			int num = (CacheManager.SP.userVo.Battlelevel - 5) / 2 + 1;
			if (num - CacheManager.SP.userVo.usepoint > 0)
			{
				transform.gameObject.SetActive(true);
				UILabel component = transform.transform.Find("Label").GetComponent<UILabel>();
				component.text = string.Empty + (num - CacheManager.SP.userVo.usepoint);
				addPops(transform);
			}
			else
			{
				transform.gameObject.SetActive(false);
			}
		}
		else
		{
			transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Required experience comes from the role's Battle_lvl_exp at index level - 1, or 600 when the
	/// role code is not in roleConfigMap. With 300 exp against 600 the bar fills to 0.5 and the
	/// label reads "300/600".
	/// </summary>
	public void setLevelValue()
	{
		levelLabel.text = string.Empty + CacheManager.SP.userVo.Battlelevel;
		RoleConfig value = null;
		CacheManager.roleConfigMap.TryGetValue(CacheManager.SP.userVo.Rolecode, out value);
		int num = 0;
		num = ((value == null) ? 600 : value.Battle_lvl_exp[CacheManager.SP.userVo.Battlelevel - 1]);
		Expslide.fillAmount = (float)CacheManager.SP.userVo.Pvpexp / (float)num;
		ExpLabel_1.text = string.Format("{0:N0}", CacheManager.SP.userVo.Pvpexp) + "/" + string.Format("{0:N0}", num);
	}

	private void communityInfo(GameObject obj)
	{
		if (NewbieGuideManager.Instance.isGuide)
		{
			NewbieGuideManager.Instance.ShowMask();
		}
		UI_2DManagerCs.SP.ShowUIByName2(FriendUI.NAME, true, 2);
	}

	/// <summary>
	/// The item, popup and page UIs are opened before RewardUI, and NeedRefreshData is set so
	/// RewardUI reloads its data when shown.
	/// </summary>
	private void rewardsignInfo(GameObject obj)
	{
		UI_2DManagerCs.SP.ShowUIByName2(Shop_DinoItem.NAME);
		UI_2DManagerCs.SP.ShowUIByName2(popForForma.NAME);
		UI_2DManagerCs.SP.ShowUIByName2(PageItemCs.NAME);
		UI_2DManagerCs.SP.ShowUIByName2(RewardItems.NAME, false, 1, false);
		RewardUI.NeedRefreshData = true;
		UI_2DManagerCs.SP.ShowUIByName2(RewardUI.NAME, true, 2);
	}

	private void playerinfo(GameObject obj)
	{
		UI_2DManagerCs.SP.ShowUIByName2(PopUser.NAME, true, 7);
	}

	private void storeInfo(GameObject obj)
	{
		Debug.Log("storeInfo");
		GameAppCs.SP.GotoStore();
	}

	/// <summary>
	/// Tapping explore writes "hide" to the quest-arrow preference when it exists and no guide is
	/// running, so ShowQuestArrow removes the arrow from then on.
	/// </summary>
	private void exploreInfo(GameObject obj)
	{
		Debug.Log("exploreInfo");
		if (!NewbieGuideManager.Instance.isGuide && PlayerPrefs.HasKey(CacheManager.SP.userVo.ucode + "quest_arrow"))
		{
			PlayerPrefs.SetString(CacheManager.SP.userVo.ucode + "quest_arrow", "hide");
		}
		if (NewbieGuideManager.Instance.newbieGuideID == 11)
		{
			NewbieGuideManager.Instance.ShowMask();
		}
		GameAppCs.SP.GotoMap();
	}

	/// <summary>
	/// When Combat is locked, a dialog is built from two language entries, with 20 passed into the
	/// second entry's format string; when unlocked, the guide mask is shown and the PvP list
	/// requested.
	/// </summary>
	private void pvpInfo(GameObject obj)
	{
		if (PlayerFuncManager.SP.IsFuncUnlock(PlayerFuncManager.BtnName.Combat))
		{
			Debug.Log("pvpInfo");
			if (NewbieGuideManager.Instance.isGuide)
			{
				NewbieGuideManager.Instance.stepID = 2;
				NewbieGuideManager.Instance.ShowMask();
			}
			HttpSendManager.SP.getPvpList();
		}
		else
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			string desc = CacheManager.languageConfigMap[localizeStr + "15343"].Desc;
			string info = string.Format(CacheManager.languageConfigMap[localizeStr + "15344"].Desc, 20);
			GameAppCs.SP.showInfo.ShowInfo(desc, info);
		}
	}

	/// <summary>
	/// The guide mask is shown for guides 3, 5 and 6, guide 12 at level 5 or more, and guide 13 at
	/// level 7 or more; the army request is sent whether or not a guide is running.
	/// </summary>
	private void armyInfo(GameObject obj)
	{
		Debug.Log("armyInfo");
		if (NewbieGuideManager.Instance.isGuide)
		{
			if (NewbieGuideManager.Instance.newbieGuideID == 3)
			{
				NewbieGuideManager.Instance.ShowMask();
			}
			else if (NewbieGuideManager.Instance.newbieGuideID == 5)
			{
				NewbieGuideManager.Instance.ShowMask();
			}
			else if (NewbieGuideManager.Instance.newbieGuideID == 6)
			{
				NewbieGuideManager.Instance.ShowMask();
			}
			if (NewbieGuideManager.Instance.newbieGuideID == 12)
			{
				if (CacheManager.SP.userVo.Battlelevel >= 5)
				{
					NewbieGuideManager.Instance.ShowMask();
				}
			}
			else if (NewbieGuideManager.Instance.newbieGuideID == 13 && CacheManager.SP.userVo.Battlelevel >= 7)
			{
				NewbieGuideManager.Instance.ShowMask();
			}
		}
		HttpSendManager.SP.SendGotoArmy(true);
	}

	private void taskInfo(GameObject obj)
	{
		Debug.Log("taskInfo");
		UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2);
		GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
	}

	/// <summary>
	/// A task code of 0 swaps the visible background: Background shrinks to 0.01 and Background1
	/// shows at full size; any other code reverses that.
	/// </summary>
	private void setTaskbuttonState()
	{
		int taskcode = CacheManager.SP.taskVo.mainTask.taskcode;
		Transform transform = button8.transform.Find("Background");
		Transform transform2 = button8.transform.Find("Background1");
		if (taskcode == 0)
		{
			transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			transform2.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			transform2.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		}
	}

	private void mailInfo(GameObject obj)
	{
		Debug.Log("mailInfo");
		GameAppCs.SP.Ui2dManager.ShowUIByName2(MailUI.NAME, true, 2);
		// initMail runs only if getUICs returns a MailUI after the show call.
		if (GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI != null)
		{
			(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).initMail(true);
		}
		GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
	}

	private void addExploreInfo(GameObject obj)
	{
		TaskManager.SP.useProType = 1;
		ShowPop("Explocharge");
	}

	/// <summary>
	/// "moneyCharge" shows a single message. "Explocharge" with charges left opens popForForma with
	/// an argument list in this order: "d", the action name, a JSON body with ucode and type "2",
	/// title, notice, confirm text and the "chargeExplore" tag. With no charges it shows a single
	/// message. Any other type does nothing.
	/// </summary>
	private void ShowPop(string type)
	{
		ArrayList arrayList = new ArrayList();
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		if (type == "moneyCharge")
		{
			string desc = CacheManager.languageConfigMap[localizeStr + "5367"].Desc;
			HttpSendManager.SP.SinglePop(desc);
			return;
		}
		if (type == "Explocharge")
		{
			if (CacheManager.SP.userVo.ChargeExpCount > 0)
			{
				arrayList.Add("d");
				arrayList.Add("RoleAction.buyExplorenum");
				string text = string.Empty;
				StringBuilder stringBuilder = new StringBuilder();
				JsonWriter jsonWriter = new JsonWriter(stringBuilder);
				jsonWriter.WriteObjectStart();
				jsonWriter.WritePropertyName("ucode");
				jsonWriter.Write(CacheManager.SP.userVo.ucode);
				jsonWriter.WritePropertyName("type");
				jsonWriter.Write("2");
				jsonWriter.WriteObjectEnd();
				text = stringBuilder.ToString();
				arrayList.Add(text);
				string singlePopTitle = CacheManager.languageConfigMap[localizeStr + "5280"].Desc;
				string noticeStr = CacheManager.languageConfigMap[localizeStr + "5278"].Desc;
				string singlePopConfirm = CacheManager.languageConfigMap[localizeStr + "5279"].Desc;
				arrayList.Add(singlePopTitle);
				arrayList.Add(noticeStr);
				arrayList.Add(singlePopConfirm);
				arrayList.Add("chargeExplore");
				GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, arrayList);
			}
			else
			{
				string desc2 = CacheManager.languageConfigMap[localizeStr + "5281"].Desc;
				HttpSendManager.SP.SinglePop(desc2);
			}
		}
	}

	private void shopInfo(GameObject obj)
	{
		DinoRaider_IAP_Manager.GetInstance().ShowChangeUI(2);
	}

	private void LiveInfo(GameObject obj)
	{
		HttpSendManager.SP.activeTaskInfo(false, 1);
		GameAppCs.SP.Ui2dManager.ShowUIByName2(RewardActive.NAME, true, 2);
	}

	private void OnlineClick(GameObject obj)
	{
		RewardOnlineReward.NeedShow = true;
		HttpSendManager.SP.GetOnlineRewardMessage();
	}

	/// <summary>
	/// Mirrors pvpInfo: when Dna is unlocked it sends a time request and the DNA request and shows
	/// the mask in guides 14 or 15; when locked it shows the same dialog with 10 passed into the
	/// format string.
	/// </summary>
	private void dnaInfo(GameObject obj)
	{
		if (PlayerFuncManager.SP.IsFuncUnlock(PlayerFuncManager.BtnName.Dna))
		{
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", string.Empty);
			HttpSendManager.SP.SendGoDna(true);
			if (NewbieGuideManager.Instance.isGuide && (NewbieGuideManager.Instance.newbieGuideID == 14 || NewbieGuideManager.Instance.newbieGuideID == 15))
			{
				NewbieGuideManager.Instance.ShowMask();
			}
			Debug.Log("dnaInfo");
		}
		else
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr();
			string desc = CacheManager.languageConfigMap[localizeStr + "15343"].Desc;
			string info = string.Format(CacheManager.languageConfigMap[localizeStr + "15344"].Desc, 10);
			GameAppCs.SP.showInfo.ShowInfo(desc, info);
		}
	}

	private void skillInfo(GameObject obj)
	{
		TalentTreePro talentTreePro = new TalentTreePro();
		Debug.Log("skillInfo");
		if (NewbieGuideManager.Instance.isGuide && (NewbieGuideManager.Instance.newbieGuideID == 12 || NewbieGuideManager.Instance.newbieGuideID == 13))
		{
			NewbieGuideManager.Instance.ShowMask();
		}
	}

	/// <summary>
	/// The chat UI is not opened directly: ShowChatUI is handed to TimeIni after the friend request
	/// is sent.
	/// </summary>
	private void chatInfo(GameObject obj)
	{
		Debug.Log("chatInfo");
		FriendManager.SP.SendShowFriend(1, false);
		TimeIni.SP.SetTimeHandlerAndDo(ShowChatUI);
	}

	/// <summary>
	/// Removes itself from TimeIni after opening the chat UI, so the handler fires only once per
	/// chat click.
	/// </summary>
	private void ShowChatUI()
	{
		UI_2DManagerCs.SP.ShowUIByName2(ChatUI.NAME, true, 2);
		TimeIni.SP.RemoveTimeHandler(ShowChatUI);
	}

	/// <summary>
	/// Press enlarges the button's Image child to 1.5; release returns it to 1.
	/// </summary>
	private void scaleUpChildSprite(GameObject obj, bool state)
	{
		float num = 1f;
		if (state)
		{
			num = 1.5f;
		}
		UISprite component = obj.transform.FindChild("Image").GetComponent<UISprite>();
		if ((bool)base.transform)
		{
			component.transform.localScale = new Vector3(num, num, 1f);
		}
	}

	/// <summary>
	/// Rebuilds the chat preview: earlier items are destroyed and one item per socket message is
	/// cloned and stacked upward. The first sits at y -40, raised by any height above 40, and each
	/// next sits 40 plus its extra height above the previous one. For heights 30 then 60, the items
	/// land at y -40 and y 20.
	/// </summary>
	public void SetMainChatItem()
	{
		if (chatItemList.Count > 0)
		{
			for (int i = 0; i < chatItemList.Count; i++)
			{
				UnityEngine.Object.Destroy(chatItemList[i].gameObject);
			}
			chatItemList = new List<MainChatItem>();
		}
		int count = ChatManager.SP.mainUIShowList_Socket.Count;
		for (int j = 0; j < count; j++)
		{
			MainChatItem component = (UnityEngine.Object.Instantiate(mainChatItem.gameObject) as GameObject).GetComponent<MainChatItem>();
			component.transform.parent = chatScrollView.transform;
			component.transform.localScale = new Vector3(1f, 1f, 1f);
			component.SetValueSocket(ChatManager.SP.mainUIShowList_Socket[j]);
			chatItemList.Add(component);
			int height = component.gameObject.GetComponent<UILabel>().height;
			if (j == 0)
			{
				if (height < chatItemSpace)
				{
					component.transform.localPosition = new Vector3(mainChatItem.transform.localPosition.x, -40f, 0f);
				}
				else
				{
					component.transform.localPosition = new Vector3(mainChatItem.transform.localPosition.x, -40f + (float)(height - chatItemSpace), 0f);
				}
			}
			else if (height < chatItemSpace)
			{
				component.transform.localPosition = new Vector3(chatItemList[chatItemList.Count - 2].transform.localPosition.x, chatItemList[chatItemList.Count - 2].transform.localPosition.y + (float)chatItemSpace, 0f);
			}
			else
			{
				component.transform.localPosition = new Vector3(chatItemList[chatItemList.Count - 2].transform.localPosition.x, chatItemList[chatItemList.Count - 2].transform.localPosition.y + (float)chatItemSpace + (float)(height - chatItemSpace), 0f);
			}
			component.gameObject.SetActive(true);
		}
		int notReadedPrivateTalkNum = ChatManager.SP.GetNotReadedPrivateTalkNum();
		if (notReadedPrivateTalkNum == 0)
		{
			privateChatNum.text = string.Empty;
		}
		else
		{
			// The format gives thousands separators, so 1234 unread shows as "1,234"; zero unread
			// leaves the label empty instead.
			privateChatNum.text = ChatManager.SP.GetNotReadedPrivateTalkNum().ToString("#,##0;-#,##0;0");
		}
	}

	/// <summary>
	/// Removes quest arrow "2" whenever the HUD is disabled; OnEnable re-evaluates it through
	/// ShowQuestArrow.
	/// </summary>
	public void OnDisable()
	{
		FreeArrowManager.GetInstance(GameAppCs.SP).RemoveArrow("2");
	}
}
