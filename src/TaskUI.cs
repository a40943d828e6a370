/*
 * Hosts the task window, with a main-task tab and a random-task tab. It opens on the tab that
 * TaskManager.SP.showMain selects and hides the random tab while a guide is active. Closing the
 * window hides it and restores camera mouse input. It then updates newbie guide state from the
 * current main task and requests role experience.
 */
using UnityEngine;



public class TaskUI : UIBaiscCs
{
    public GameObject MainBtn;
    public GameObject RanBtn;
    public GameObject CloseBtn;


    public MainTask mainTask;
    public RanTask ranTask;

    public static string NAME = "TaskUI";

    private int ind;
                // Use this for initialization
            void Start()
            {


			}

			void OnEnable()
			{
				// setGuidShow runs after Ini, so guide mode can hide the random view even when Ini
				// has just shown it.
				Ini ();

				setGuidShow(TaskManager.SP.NeedGuid); 
				                     
			}




			//ini函数         0_0
			private void Ini()
			{

                // ind goes from 0 to 1 on the first enable, so listeners and labels are set up
                // once, while the tab state is applied on every enable.
                if (ind == 0)
                {
                    ind = 1;
                    setListen();
					localset();
                }
               
					setShowView(TaskManager.SP.showMain);
					setBtn(TaskManager.SP.showMain);

						// showMain is reset to true after use, so later opens show the main tab
						// unless it is set to false again.
						if (!TaskManager.SP.showMain)
						{

									 TaskManager.SP.showMain=true;

						}
				
						
			}

			private void setListen()
			{
				UIEventListener.Get(MainBtn).onClick=OnClik;
				UIEventListener.Get(RanBtn).onClick=OnClik;
				UIEventListener.Get(CloseBtn).onClick=OnClik;
			}

			void localset()
			{
				string language = GameAppCs.SP.GetLocalizeStr();
				UILabel l1=MainBtn.transform.Find("Label").GetComponent<UILabel>();
				UILabel l2=RanBtn.transform.Find("Label").GetComponent<UILabel>();
				l1.text=CacheManager.languageConfigMap[language+"5169"].Desc;   
				l2.text=CacheManager.languageConfigMap[language+"5507"].Desc;   
			}

			void OnClik(GameObject obj)
			{
				if (obj == CloseBtn) 
				{
					UI_2DManagerCs.SP.HidenUIByName2(NAME);
                    GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true, 0f);
                    // Main task codes 13 to 28 keep the guide on unless it is over or process is
                    // "-2"; any other code turns the guide off and sets isbreak.
                    if (CacheManager.SP.taskVo.mainTask.taskcode > 12 && CacheManager.SP.taskVo.mainTask.taskcode < 29)
                    {
                        if (!TaskManager.SP.isGuideOver && CacheManager.SP.taskVo.mainTask.process != "-2")
                        {
                            NewbieGuideManager.Instance.isGuide = true;
                        }
                    }
                    else
                    {
                        NewbieGuideManager.Instance.isGuide = false;

                        TaskManager.SP.isbreak = true;
                    }

                    if (NewbieGuideManager.Instance.isGuide && !TaskManager.SP.isGuideOver)
                    {
                        PackageCs_New.RefreshDataForOtherPage((int)PageID.goodsPage);
                    }
                    HttpSendManager.SP.getRoleExp();

                    if (TaskManager.SP.Guidstate != (int)GuidState.None)
                    {
                        if (TaskManager.SP.isFromLevelOnTask)
                        {
                            // Guide steps are numbered as the task code minus 12, so task 13
                            // starts step 1 and task 28 starts step 16.
                            NewbieGuideManager.Instance.GuideBegin(CacheManager.SP.taskVo.mainTask.taskcode - 12);
                            TaskManager.SP.Guidstate = (int)GuidState.None;
                        }
                    }
                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        NewbieGuideManager.Instance.ShowMask();
                    }
				}
				else if (obj == MainBtn)
				{
					setBtn(true);
					setShowView(true);
				}
				else if (obj == RanBtn)
				{
					setBtn(false);
					setShowView(false);
				}
			}

			void setBtn(bool ind)
			{
					UISprite s1=MainBtn.transform.Find("Background").GetComponent<UISprite>();
					UISprite s2=RanBtn.transform.Find("Background").GetComponent<UISprite>();
					UILabel l1=MainBtn.transform.Find("Label").GetComponent<UILabel>();
					UILabel l2=RanBtn.transform.Find("Label").GetComponent<UILabel>();
					// The selected tab gets sprite public_01_007 and a fully opaque label; the
					// other gets public_01_006 at 0.6 alpha.
					if (ind) 
					{
						s1.spriteName= "public_01_007";
						s2.spriteName= "public_01_006";
						l1.alpha=1.0f;
						l2.alpha=0.6f;
						
						
					}
					else
					{
						s1.spriteName= "public_01_006";
						s2.spriteName= "public_01_007";
						l1.alpha=0.6f;
						l2.alpha=1.0f;	
					}

			}

			void setShowView(bool en)
			{
					if (en) 
					{
							mainTask.gameObject.SetActive(true);
							ranTask.gameObject.SetActive(false);
					}
					else
					{
							mainTask.gameObject.SetActive(false);
							ranTask.gameObject.SetActive(true);
					}
			}


			//任务引导控制
			void setGuidShow(bool guid)
			{

		
				if (guid) 
				{
					RanBtn.gameObject.SetActive(false);
					ranTask.gameObject.SetActive(false);
					UI_2DManagerCs.SP.HidenUIByName2(GuiderController.NAME);            
				}
				else
				{
					RanBtn.gameObject.SetActive(true);
				}
				
			}


		// Update is called once per frame
		void Update()
		{
		
		}

	
	
}
