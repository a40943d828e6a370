/// <summary>
/// Newbie guide_15.
/// </summary>
public class NewbieGuide_15 :  BaseNewbieGuide {

	public static string NAME = Firstname + "15";
	
	public NewbieGuide_15 ()
	{
	}
	
	/// <summary>
	/// DoGuide shows the Dna button and leaves the rest to a coroutine, so MainCs is checked 0.1 s
	/// after the button is revealed.
	/// </summary>
	protected override void DoGuide()
	{

		PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Dna);
		
		StartCoroutine( GuidDNATransform());

	}

	private System.Collections.IEnumerator GuidDNATransform()
	{
		yield return new UnityEngine.WaitForSeconds(0.1f);
		// If MainCs is not open when the delay ends, nothing happens and no retry is made.
		if (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) != null) {
			NewbieGuideManager.Instance.HideMask ();
			// Below 2000 (e.g. 1500), the step is marked over and TaskUI opens; at 2000 or more,
			// the touch area goes on MainCs.DnaBtn.
			if(CacheManager.SP.dnaNums[0] < 2000)
			{
				CacheManager.SP.taskVo.mainTask.isOver = 1;
				TaskManager.SP.NowGuidComplete =true;
				GameAppCs.SP.Ui2dManager.ShowUIByName2(TaskUI.NAME,true,2);
			}else{
				UnityEngine.GameObject tempDna =  (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).DnaBtn;
				NewbieGuideManager.Instance.SetTouchArea( tempDna.transform.position,new UnityEngine.Vector2(200,200),NewbieGuideManager.PostionType.UIPosition,true);
			}	
		}


	}

}
