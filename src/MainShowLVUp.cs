/*
 * Plays a level-up banner each time the object is enabled, then switches itself off. OnEnable puts
 * every part at its starting scale, position and alpha, starts the timed animation, and picks
 * digit sprites for the user's Battlelevel. The coroutine drives the NGUI tweens already attached
 * to the parts. It flies the number to the LevelLabel under the parent's TopLeftAnchor and writes
 * the new level into that label before disabling the object.
 */
using UnityEngine;
using System.Collections;

public class MainShowLVUp : MonoBehaviour 
{
	public System.Collections.Generic.List<GameObject> levelUpNum;
	public GameObject level;
	public GameObject levelUpBack;
	public GameObject levelUpBefore;

	void OnEnable()
	{
		InitializeLVUp();
		StartCoroutine(ShowLVUp());
        SetNum();
	}
    /// <summary>
    /// Splits the level into one, two or three digit sprites, centred and spaced 210 units apart.
    /// For 347, 3.47 truncates to 3, 47 times 0.1 truncates to 4, and 347 minus 300 minus 40 leaves
    /// 7, placed at -210, 0 and 210. For 42, the digits 4 and 2 go to -105 and 105. Unused digits
    /// are hidden.
    /// </summary>
    void SetNum()
    {
        int level=CacheManager.SP.userVo.Battlelevel;
        if(level<10)
        {
            levelUpNum[0].GetComponent<UISprite>().spriteName="num_02_00"+level;
            levelUpNum[0].transform.localPosition=new Vector3(0f,0f,0f);
            levelUpNum[0].SetActive(true);
            levelUpNum[1].SetActive(false);
            levelUpNum[2].SetActive(false);
        }
        else if(level<100)
        {
            levelUpNum[0].GetComponent<UISprite>().spriteName="num_02_00"+((int)(level*0.1f));
            levelUpNum[1].GetComponent<UISprite>().spriteName="num_02_00"+(level%10);
            levelUpNum[0].transform.localPosition=new Vector3(-105f,0f,0f);
            levelUpNum[1].transform.localPosition=new Vector3(105f,0f,0f);
            levelUpNum[0].SetActive(true);
            levelUpNum[1].SetActive(true);
            levelUpNum[2].SetActive(false);
        }
		else
		{
			levelUpNum[0].GetComponent<UISprite>().spriteName="num_02_00"+((int)(level*0.01f));
			levelUpNum[1].GetComponent<UISprite>().spriteName="num_02_00"+((int)((level%100)*0.1f));
			levelUpNum[2].GetComponent<UISprite>().spriteName="num_02_00"+(level-((int)(level*0.01f))*100-((int)((level%100)*0.1f))*10);
			levelUpNum[0].transform.localPosition=new Vector3(-210f,0f,0f);
			levelUpNum[1].transform.localPosition=new Vector3(0f,0f,0f);
			levelUpNum[2].transform.localPosition=new Vector3(210f,0f,0f);
			levelUpNum[0].SetActive(true);
			levelUpNum[1].SetActive(true);
			levelUpNum[2].SetActive(true);
		}
    }
    /// <summary>
    /// Matches each tween's from value, so no part shows at full size before its tween starts.
    /// </summary>
    void InitializeLVUp()
    {
		levelUpBack.transform.localScale=new Vector3(0f,1f,1f);
		levelUpBefore.transform.localScale=new Vector3(0f,0f,1f);
		levelUpBefore.transform.localPosition=new Vector3(0f,100f,0f);
		levelUpBefore.GetComponent<UISprite>().alpha=1f;
		level.transform.localPosition=new Vector3(0f,-80f,0f);
		level.transform.localScale=new Vector3(0f,0f,1f);
		level.transform.localPosition=new Vector3(0f,-80f,0f);
        level.GetComponent<UIWidget>().alpha=1f;
    }
	/// <summary>
	/// The backdrop widens, the banner pops in and the number grows, each step 0.2 seconds apart,
	/// and then the banner rises and fades. Each tween is reused, so from, to and duration are set
	/// before ResetToBeginning and PlayForward; otherwise the previous leg would replay. About 1.7
	/// seconds pass before the object turns itself off, which also stops this coroutine.
	/// </summary>
	IEnumerator ShowLVUp()
	{
        yield return new WaitForSeconds(0.2f);Debug.Log("背景左右放大");
		TweenScale backTweenScale=levelUpBack.GetComponent<TweenScale>();
		backTweenScale.from=new Vector3(0f,1f,1f);
		backTweenScale.to=new Vector3(1f,1f,1f);
		backTweenScale.duration=0.3f;
		backTweenScale.ResetToBeginning();
		backTweenScale.PlayForward();

		yield return new WaitForSeconds(0.2f);Debug.Log("levelUp放大出现");
		TweenScale beforeTweenScale=levelUpBefore.GetComponent<TweenScale>();
		beforeTweenScale.from=new Vector3(0f,0f,1f);
		beforeTweenScale.to=new Vector3(1f,1f,1f);
		beforeTweenScale.duration=0.1f;
		beforeTweenScale.ResetToBeginning();
		beforeTweenScale.PlayForward();

		yield return new WaitForSeconds(0.2f);Debug.Log("当前级别放大出现");
		TweenScale levelTweenScale=level.GetComponent<TweenScale>();
		levelTweenScale.from=new Vector3(0f,0f,1f);
		levelTweenScale.to=new Vector3(1f,1f,1f);
		levelTweenScale.duration=0.3f;
		levelTweenScale.ResetToBeginning();
		levelTweenScale.PlayForward();

		yield return new WaitForSeconds(0.2f);Debug.Log("levelUp向上移动并渐隐");
		TweenPosition beforeTweenPosition=levelUpBefore.GetComponent<TweenPosition>();
		beforeTweenPosition.from=new Vector3(0f,100f,0f);
		beforeTweenPosition.to=new Vector3(0f,200f,0f);
		beforeTweenPosition.duration=0.7f;
		beforeTweenPosition.ResetToBeginning();
		beforeTweenPosition.PlayForward();
		TweenAlpha beforeTweenAlpha=levelUpBefore.GetComponent<TweenAlpha>();
		beforeTweenAlpha.from=1f;
		beforeTweenAlpha.to=0f;
		beforeTweenAlpha.duration=0.7f;
		beforeTweenAlpha.ResetToBeginning();
		beforeTweenAlpha.PlayForward();

		yield return new WaitForSeconds(0.3f);
		// Flies the number to the world position of that LevelLabel. Meanwhile it fades to half
		// alpha and shrinks to 0.15, while the backdrop closes in 0.15 seconds.
		iTween.MoveTo(level, iTween.Hash("position",(this.transform.parent.FindChild("TopLeftAnchor/heros/RoleBkgSprite/LevelLabel").position),"time", (0.4f), "easetype", iTween.EaseType.linear));
		TweenAlpha levelTweenAlpha=level.GetComponent<TweenAlpha>();
		levelTweenAlpha.from=1f;
		levelTweenAlpha.to=0.5f;
		levelTweenAlpha.duration=0.4f;
		levelTweenAlpha.ResetToBeginning();
		levelTweenAlpha.PlayForward();

		levelTweenScale.from=new Vector3(1f,1f,1f);
		levelTweenScale.to=new Vector3(0.15f,0.15f,1f);
		levelTweenScale.duration=0.4f;
		levelTweenScale.ResetToBeginning();
		levelTweenScale.PlayForward();

		backTweenScale.from=new Vector3(1f,1f,1f);
		backTweenScale.to=new Vector3(0f,1f,1f);
		backTweenScale.duration=0.15f;
		backTweenScale.ResetToBeginning();
		backTweenScale.PlayForward();
        yield return new WaitForSeconds(0.4f);
        // Written only after the 0.4 second flight ends, so the label changes as the number lands.
        // The number then swells from 0.15 to 0.3 before the object is disabled.
        transform.parent.GetComponent<MainCs>().levelLabel.text=""+CacheManager.SP.userVo.Battlelevel;

        levelTweenScale.from=new Vector3(0.15f,0.15f,1f);
        levelTweenScale.to=new Vector3(0.3f,0.3f,1f);
        levelTweenScale.duration=0.2f;
        levelTweenScale.ResetToBeginning();
        levelTweenScale.PlayForward();  

		yield return new WaitForSeconds(0.2f);
		this.gameObject.SetActive(false);
	}
}
