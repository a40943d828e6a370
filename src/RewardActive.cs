/*
 * Runs the daily activity reward panel from CacheManager.SP.taskVo.active. Each enable calls Ini,
 * which wires the click handlers once, then redraws the progress bar, the per-type gain labels,
 * the sprite steps in actset and the five reward boxes. It also localizes the title and reopens
 * the click gate. A box click asks TaskManager to claim that box when it is unclaimed and the
 * activity count has reached its threshold of 20, 40, 60, 80 or 100; when the count is short it
 * opens a pop-up. setShow takes a reward code, refreshes the boxes and hands the reward's goods to
 * ShowGoodsManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RewardActive : UIBaiscCs {
		public UILabel Activetoday;
		public UILabel AInc0;
		public UILabel AInc1;
		public UILabel AInc2;
		public UILabel AInc4;
		public UILabel AInc5;
		public UILabel AInc6;
		public UILabel AInc8;

		public GameObject ABox0;
		public GameObject ABox1;
		public GameObject ABox2;
		public GameObject ABox3;
		public GameObject ABox4;
		public GameObject Close;
		public UIPanel AProgresstor;
		public ActiveSet actset;

		string s = GameAppCs.SP.GetLocalizeStr();
		/// <summary>
		/// One-shot flag: it starts at 0 and the first Ini sets it to 1, so setListen runs on the
		/// first enable only.
		/// </summary>
		int a = 0;
 
		/// <summary>
		/// Click gate: OnClik closes it on the first click it lets through, and Ini or reset opens
		/// it again.
		/// </summary>
		bool can = true;

		public static string NAME = "RewardActive";
		static Dictionary<string, int> uf;

		void OnEnable () {
				Ini ();
		}

		void Ini () {
				if (a == 0) {
						a = 1;
						setListen ();
				}

				setGuyActive ();
				setBtn ();


				localset ();
				can = true;
		}
		void localset()
		{
				string str = GameAppCs.SP.GetLocalizeStr ();
		
				UILabel labelScore = transform.Find ("BG/label").GetComponent<UILabel> ();
				labelScore.text =CacheManager.languageConfigMap[str+"5423"].Desc;
		}
		void setGuyActive ()
		{
				// The count is cast to float before dividing, so the fraction isn't truncated. A
				// count of 60 gives 0.6 and a clip x of -1500 + 789 = -711; a count of 0 gives
				// -1500 and a count of 100 gives -185.
				float numb= (float)CacheManager.SP.taskVo.active.active_num / 100;
				AProgresstor.clipRange = new Vector4 (-1500 + 1315 * numb, 14f, 1510f, 44f);
				Activetoday.text = CacheManager.SP.taskVo.active.active_num+"/100";
		
				// Each gain label shows "+n" for a positive count and "0" otherwise. The labels
				// take type_1, 2, 3, 6, 7, 8 and 9 in that order, so label numbers do not match
				// type numbers.
				if (CacheManager.SP.taskVo.active.type_1 > 0) {
						AInc0.text = "+" + CacheManager.SP.taskVo.active.type_1;
				} else {
						AInc0.text = "0";
				}
				if (CacheManager.SP.taskVo.active.type_2 > 0) {
						AInc1.text = "+" + CacheManager.SP.taskVo.active.type_2;
				} else {
						AInc1.text = "0";
				}
				if (CacheManager.SP.taskVo.active.type_3 > 0) {
						AInc2.text = "+" + CacheManager.SP.taskVo.active.type_3;
				} else {
						AInc2.text = "0";
				}
				if (CacheManager.SP.taskVo.active.type_6 > 0) {
						AInc4.text = "+" + CacheManager.SP.taskVo.active.type_6;
				} else {
						AInc4.text = "0";
				}

				if (CacheManager.SP.taskVo.active.type_7 > 0) {
						AInc5.text = "+" + CacheManager.SP.taskVo.active.type_7;
				} else {
						AInc5.text = "0";
				}
				if (CacheManager.SP.taskVo.active.type_8 > 0) {
						AInc6.text = "+" + CacheManager.SP.taskVo.active.type_8;
				} else {
						AInc6.text = "0";
				}
				if (CacheManager.SP.taskVo.active.type_9 > 0) {
						AInc8.text = "+" + CacheManager.SP.taskVo.active.type_9;
				} else {
						AInc8.text = "0";
				}
		
				// These calls must follow the text updates above, because setLabelColor reads the
				// number back out of each label's text.
				setLabelColor(AInc0);
				setLabelColor(AInc1);
				setLabelColor(AInc2);
				setLabelColor(AInc4);
				setLabelColor(AInc5);
				setLabelColor(AInc6);
				setLabelColor(AInc8);

				// Uses the same active_num, so the sprite steps stay in line with the bar.
				actset.setlightLevel();
		}
		/// <summary>
		/// 当数字大于2时，对应的数字变成黄色
		/// </summary>
		/// <param name="la">La.</param>
		void setLabelColor(UILabel la){
				UnityEngine.Color white=new UnityEngine.Color(1,1,1);
				UnityEngine.Color yellow=new UnityEngine.Color(1,217/255f,0);
				// int.Parse accepts the leading plus added by setGuyActive, so "+3" parses to 3
				// and turns yellow, while "+2" and "0" stay white.
				int lab=int.Parse(la.text.Trim());
				if (lab > 2) {
						la.color=yellow;
				}else{
						la.color=white;
				}


		}
		void setListen () {
				UIEventListener.Get (ABox0.gameObject).onClick = OnClik;
				UIEventListener.Get (ABox1.gameObject).onClick = OnClik;
				UIEventListener.Get (ABox2.gameObject).onClick = OnClik;
				UIEventListener.Get (ABox3.gameObject).onClick = OnClik;
				UIEventListener.Get (ABox4.gameObject).onClick = OnClik;
				UIEventListener.Get (Close.gameObject).onClick = OnClik;
		}

		public void reset () {
				// Reopens the gate that OnClik closes, so another box click can go through without
				// re-enabling the panel.
				can = true;
		}

		void OnClik (GameObject obj) {
				Debug.Log ("can************************" + can);

				// Close is checked before the gate, so the panel can be hidden even while can is
				// false. When can is true, the close click still closes the gate, and the next Ini
				// reopens it.
				if (obj == this.Close.gameObject) {
						GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);
				}
				if (can == false) {
						return;
				}
				// The gate shuts before the box tests, so even a click that claims nothing, such
				// as one below the threshold, blocks later clicks until reset or Ini.
				can = false;

				if (this.ABox0.gameObject == obj) {
						// Each box sets cacheMem.rescourceCode to 1000 plus its index before its
						// claim check.
						cacheMem.rescourceCode=1000;
						// A box_1 of 0 means unclaimed; a nonzero value makes the click do nothing
						// beyond closing the gate.
						if (CacheManager.SP.taskVo.active.box_1 == 0) {
								//活动量未满,直接弹出弹窗
								if (CacheManager.SP.taskVo.active.active_num >= 20) {
										TaskManager.SP.receiveBox (1);
								} else {
										setShow2();
								}
						}
				} else if (this.ABox1.gameObject == obj) {
						// Boxes 2 to 5 repeat the box 1 logic with thresholds of 40, 60, 80 and
						// 100. For a count of 45, only boxes 1 and 2 can be claimed.
						cacheMem.rescourceCode=1001;
						if (CacheManager.SP.taskVo.active.box_2 == 0) {
								if (CacheManager.SP.taskVo.active.active_num >= 40) {
										TaskManager.SP.receiveBox (2);
								} else {
										setShow2();
								}
						}
				} else if (this.ABox2.gameObject == obj) {
						cacheMem.rescourceCode=1002;
						if (CacheManager.SP.taskVo.active.box_3 == 0) {
								if (CacheManager.SP.taskVo.active.active_num >= 60) {
										TaskManager.SP.receiveBox (3);
								} else {
										setShow2();
								}
						}
				} else if (this.ABox3.gameObject == obj) {
						cacheMem.rescourceCode=1003;
						if (CacheManager.SP.taskVo.active.box_4 == 0) {
								if (CacheManager.SP.taskVo.active.active_num >= 80) {
										TaskManager.SP.receiveBox (4);
								} else {
										setShow2();
								}
						}
				} else if (this.ABox4.gameObject == obj) {
						cacheMem.rescourceCode=1004;
						if (CacheManager.SP.taskVo.active.box_5 == 0) {
								if (CacheManager.SP.taskVo.active.active_num >= 100) {
										TaskManager.SP.receiveBox (5);
								} else {
										setShow2();
								}
						}
				}
		}
		/// <summary>
		/// Opens the popForIcons UI, which is all a click on an unclaimed box below its threshold
		/// does.
		/// </summary>
		void setShow2(){
				GameAppCs.SP.Ui2dManager.ShowUIByName2(popForIcons.NAME,true,7,true);
		}
		////显示收到的东西
		public void setShow(int code){
				// Refreshes the box lights and colliders from the cached data before the goods are
				// listed.
				setBtn ();
				RewardConfig rcf = CacheManager.rewardConfigMap [code];
				if (rcf == null) {
						return;
				}
				List<PageItemCs> pageItemCsList = new List<PageItemCs> ();
				// The Count < 6 test runs once before each category's loop, not per item. A
				// category that starts with five goods already listed still adds all of its items.
				if (rcf.dragons != null && rcf.dragons.Count != 0&&pageItemCsList.Count<6) {
						for (int i = 0; i < rcf.dragons.Count; i++) {
								RewardItem rewardItem = (RewardItem)rcf.dragons [i];
								BattledragonVo vo = new BattledragonVo ();
				
								vo.Config = CacheManager.battleDragonConfigMap [rewardItem.id];
								PageItemCs pg = new PageItemCs ();
								pg.Type = (int)BackpackUI.GoodsType.BattleDragon;
								pg.SetItemNum (rewardItem.num);
								pg.objName = vo.Config.dragon_name;
								pg.Data = vo;
								pageItemCsList.Add (pg);
				
						}
				}
		
				if (rcf.edragons != null && rcf.edragons.Count != 0&&pageItemCsList.Count<6) {
						for (int i = 0; i < rcf.edragons.Count; i++) {
								RewardItem rewardItem = (RewardItem)rcf.edragons [i];
								EcondragonVo vo = new EcondragonVo ();
								vo.Config = CacheManager.tradeDragonConfigMap [rewardItem.id];
								PageItemCs pg = new PageItemCs ();
								pg.Type = (int)BackpackUI.GoodsType.EconomyDragon;
								pg.SetItemNum (rewardItem.num);
								pg.objName = vo.Config.Name;
								pg.Data = vo;
								pageItemCsList.Add (pg);

						}
				}
		
				if (rcf.items != null&&rcf.items.Count!=0&&pageItemCsList.Count<6) {
						for (int i = 0; i < rcf.items.Count; i++) {
								RewardItem rewardItem = (RewardItem)rcf.items [i];
								PropConfig vo = CacheManager.propConfigMap [rewardItem.id];
								PageItemCs pg = new PageItemCs ();
								pg.Type = (int)BackpackUI.GoodsType.Prop;
								pg.SetItemNum (rewardItem.num);
								pg.objName = vo.name;
								pg.Data = vo;
								pageItemCsList.Add (pg);

						}
				}
		
				if (rcf.dna != null && rcf.dna.Count != 0&&pageItemCsList.Count<6) {
						for (int i = 0; i < rcf.dna.Count; i++) {
								DNAItem dnaItem = (DNAItem)rcf.dna [i];
								int colorValue = dnaItem.id;
								// Slot 0 holds the DNA id and slot 1 its quality. A que other than
								// s, a, b or c leaves slot 1 at the int default of 0.
								int[] dnaNumArray = new int[2];
								dnaNumArray [0] = colorValue;
								switch (dnaItem.que) {
								case "s":
										dnaNumArray [1] = (int)DnaGroup.DnaQuality.S;
										break;
								case "a":
										dnaNumArray [1] = (int)DnaGroup.DnaQuality.A;
										break;
								case "b":
										dnaNumArray [1] = (int)DnaGroup.DnaQuality.B;
										break;
								case "c":
										dnaNumArray [1] = (int)DnaGroup.DnaQuality.C;
										break;
								}
				
								PageItemCs pg = new PageItemCs ();
								pg.Type = (int)BackpackUI.GoodsType.DNA;
								pg.SetItemNum (dnaItem.num);
								pg.Data = dnaNumArray;
								pageItemCsList.Add (pg);

						}
				}
		
				if (rcf.equips != null&&rcf.equips.Count!=0&&pageItemCsList.Count<6) {
						for (int i = 0; i < rcf.equips.Count; i++) {
								RewardItem rewardItem = (RewardItem)rcf.equips [i];
								EquipVo vo = new EquipVo ();
								vo.Config = CacheManager.equipConfigMap [rewardItem.id];
								PageItemCs pg = new PageItemCs ();
								pg.Type = (int)BackpackUI.GoodsType.Equip;
								pg.SetItemNum (rewardItem.num);
								pg.objName = vo.Config.name;
								pg.Data = vo;
								pageItemCsList.Add (pg);

						}
				}
				// Diamonds are listed only if fewer than six goods are already listed, but the
				// balance update below does not depend on that.
				if (rcf.UnDiamond > 0&&pageItemCsList.Count<6) {
							PageItemCs pgd=new PageItemCs();
							pgd.Type=(int)BackpackUI.GoodsType.Diamond;
							pgd.SetItemNum(rcf.UnDiamond);
							pageItemCsList.Add(pgd);
				}
				if (rcf.UnDiamond > 0) {
							// Adds UnDiamond to the cached Diamond_Ustable balance, then refreshes
							// MainCs's money labels when that UI is loaded.
							CacheManager.SP.userVo.Diamond_Ustable+=rcf.UnDiamond;
							if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) != null){
								(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setMoneyLabels();
							}
				}
				ShowGoodsManager.SP.SetShowItems (pageItemCsList);
		}




		void setBtn () {
				// Per box, a nonzero box_n means claimed: Light is shown, the collider is off so
				// the box can't be clicked, and the highlight is hidden. Unclaimed boxes take
				// clicks and show the highlight once the count reaches 20 times the box number.
				if (CacheManager.SP.taskVo.active.box_1 != 0) {
						ABox0.transform.Find("Light").gameObject.SetActive(true);
						ABox0.GetComponent<BoxCollider>().enabled=false;
						setSin(ABox0,false);
				} else {
						ABox0.transform.Find("Light").gameObject.SetActive(false);
						ABox0.GetComponent<BoxCollider>().enabled=true;
						if(CacheManager.SP.taskVo.active.active_num >= 20){
							setSin(ABox0,true);
						}else{
							setSin(ABox0,false);
						}
				}
				if (CacheManager.SP.taskVo.active.box_2 != 0) { 
						ABox1.transform.Find("Light").gameObject.SetActive(true);
						ABox1.GetComponent<BoxCollider>().enabled=false;
						setSin(ABox1,false);
				} else {
						ABox1.transform.Find("Light").gameObject.SetActive(false);
						ABox1.GetComponent<BoxCollider>().enabled=true;
						if(CacheManager.SP.taskVo.active.active_num >= 40){
							setSin(ABox1,true);
						}else{
							setSin(ABox1,false);
						}
				}
				if (CacheManager.SP.taskVo.active.box_3 != 0) {
						ABox2.transform.Find("Light").gameObject.SetActive(true);
						ABox2.GetComponent<BoxCollider>().enabled=false;
						setSin(ABox2,false);
				} else {
						ABox2.transform.Find("Light").gameObject.SetActive(false);
						ABox2.GetComponent<BoxCollider>().enabled=true;
						if(CacheManager.SP.taskVo.active.active_num >= 60){
							setSin(ABox2,true);
						}else{
							setSin(ABox2,false);
						}
				}
				if (CacheManager.SP.taskVo.active.box_4 != 0) {
						ABox3.transform.Find("Light").gameObject.SetActive(true);
						ABox3.GetComponent<BoxCollider>().enabled=false;
						setSin(ABox3,false);
				} else {
						ABox3.transform.Find("Light").gameObject.SetActive(false);
						ABox3.GetComponent<BoxCollider>().enabled=true;
						if(CacheManager.SP.taskVo.active.active_num >= 80){
							setSin(ABox3,true);
						}else{
							setSin(ABox3,false);
						}
				}
				if (CacheManager.SP.taskVo.active.box_5 != 0) {
						ABox4.transform.Find("Light").gameObject.SetActive(true);
						ABox4.GetComponent<BoxCollider>().enabled=false;
						setSin(ABox4,false);
				} else {
						ABox4.transform.Find("Light").gameObject.SetActive(false);
						ABox4.GetComponent<BoxCollider>().enabled=true;
						if(CacheManager.SP.taskVo.active.active_num >= 100){
							setSin(ABox4,true);
						}else{
							setSin(ABox4,false);
						}
				}
		}

		void setSin (GameObject tran,bool en) {
				// Both the Spin and the outline children end up active exactly when en is true.
				GameObject outline = tran.transform.Find("Spin").gameObject;
				GameObject outlines=tran.transform.Find("outline").gameObject;
				outlines.SetActive(en);
				if (!en) {
						outline.SetActive(false);
				} else {
			
						outline.SetActive(true);
				}
		}

		void Update () {

		}
}
