/*
 * Plays a drawing animation on fixed updates. In state 0 the blueprint fill and the paper's clip
 * grow while the hand crosses. changeState(2) then picks a random brush sprite, and state 2 slides
 * the clip back in from the left, after which changeState(1) returns to state 0. lockstate lets
 * each phase end start only one changeState. endFlashAndStartAnother stops this loop, moves the
 * paper from curP1 to curP2, shakes it and passes cacheMem.handinfo to ShowGoodsManager; recall
 * restores the start state and lets the extraction panel draw again.
 */
using UnityEngine;
using System.Collections;

public class HandSet : MonoBehaviour {

    public HandPos hand;
    public UISprite bluePrint;
    public UIPanel dragonPaper;
    public Transform curP1;
    public Transform curP2;
    public GameObject spark;

    /// <summary>
    /// Fill added per FixedUpdate: going from 0 to 1 takes 125 steps, about 2.5 s at Unity's
    /// default 0.02 s fixed step.
    /// </summary>
    private float speed = 0.008f;
    private bool canPlayFlash = true;
    /// <summary>
    /// 0 while the fill phase may finish, 2 while the reveal phase may finish.
    /// </summary>
    private int     lockstate = 0;
    /// <summary>
    /// Step counter of the reveal phase; each step moves the clip and the hand by one percent.
    /// </summary>
    private int speed2;

	/// <summary>
	/// 0 fills, 2 reveals and -1 idles; any other value makes FixedUpdate do nothing.
	/// </summary>
	private int state;
	void Start () {
	
	}

    void OnEnable()
    {
        spark.SetActive(false);
        state = 0;
        bluePrint.fillAmount = 0;
        lockstate = 0;
        hand.gameObject.SetActive(true);
        hand.setHand(0);
        bluePrint.fillAmount = 0;
        lockstate = 0;
        dragonPaper.baseClipRegion = new Vector4(0, 0, 840, 600);
    }

    /// <summary>
    /// Setting state to -1 and canPlayFlash to false stops FixedUpdate before the move coroutine
    /// starts.
    /// </summary>
    public void endFlashAndStartAnother()
    {
        hand.setHand(0);
        hand.gameObject.SetActive(false);
        bluePrint.fillAmount = 0;
        state = -1;
        lockstate = 0;
        dragonPaper.baseClipRegion = new Vector4(0, 0, 840, 600);
		
        StartCoroutine(Another());
        canPlayFlash = false;
    }
    /// <summary>
    /// Moves the paper 18 units per frame toward curP2. The x step is at most 18, less than the
    /// 38-unit band around the target, so x lands in the band and the paper snaps to curP2 and
    /// shakes.
    /// </summary>
    private IEnumerator Another()
    {

        dragonPaper.transform.localPosition = curP1.localPosition;
        dragonPaper.transform.localScale = curP1.localScale;
        Vector3 tarVec = curP2.localPosition - curP1.localPosition;
        while (true)
        {
            if (Mathf.Abs(dragonPaper.transform.localPosition.x - curP2.localPosition.x) < 19)
            {
                dragonPaper.transform.localPosition = curP2.localPosition;
                dragonPaper.transform.localScale = curP2.localScale;
                Another2();
                break;
            }
            dragonPaper.transform.localPosition += tarVec.normalized * 18;
            // Scale is linear in travelled x, starting from 1. For example, halfway in x it is 1
            // plus half of curP2's scale minus curP1's scale.
            dragonPaper.transform.localScale = new Vector3(1f, 1f, 1f) + (dragonPaper.transform.localPosition.x - curP1.localPosition.x) / tarVec.x * (curP2.localScale - curP1.localScale);
            yield return 0;
        }
    }

    private void Another2()
    {
        spark.gameObject.SetActive(true);
        // After the one-second shake, iTween calls back on this object.
        iTween.ShakeRotation(dragonPaper.gameObject, iTween.Hash("z",25,"time",1.0f,"oncomplete", "back", "oncompletetarget", this.gameObject));
    }

    private void setBrushSpritename()
    {
        UISprite icon = this.transform.Find("dragSprite/Icon").GetComponent<UISprite>();
        UIAtlas atlas = icon.atlas;
        int totalNum = atlas.spriteList.Count;
        // Random.Range with int arguments excludes its maximum, so the index runs from 0 to
        // totalNum - 2.
        int tarNum = Random.Range(0, totalNum - 1);
        icon.spriteName = atlas.spriteList[tarNum].name;
        icon.MakePixelPerfect();
        icon.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);

    }
    /// <summary>
    /// Called by name from iTween's oncomplete.
    /// </summary>
    private void back()
    {
        dragonPaper.gameObject.SetActive(false);
        ShowGoodsManager.SP.SetShowItems2(cacheMem.handinfo);
    }

    /// <summary>
    /// canPlayFlash together with state 0 restarts the fill on the next FixedUpdate, and
    /// recallreset lets the extraction panel send another draw.
    /// </summary>
    public void recall()
    {
        canPlayFlash = true;

        dragonPaper.gameObject.SetActive(true);
        hand.gameObject.SetActive(true);
        hand.setHand(0);
        state = 0;
        bluePrint.fillAmount = 0;
        lockstate = 0;
        dragonPaper.baseClipRegion = new Vector4(0, 0, 840, 600);
        dragonPaper.transform.localPosition = curP1.localPosition;
        dragonPaper.transform.localScale = curP1.localScale;
		DNABook dnabook = GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook;
		dnabook.dinoextract.selectExt.recallreset();
    }

    private void setvalueinfo()
    {
        bluePrint.fillAmount = 0;
    }

    /// <summary>
    /// The clip x offset is 868 times the fill and moves with the hand, for example 434 at half
    /// fill.
    /// </summary>
    private void setFPS()
    {
        if (bluePrint.fillAmount < 1)
        {
            hand.gameObject.SetActive(true);
            bluePrint.fillAmount += speed;
            dragonPaper.baseClipRegion = new Vector4(868 * bluePrint.fillAmount, 0, 840, 600);
            hand.setHand(bluePrint.fillAmount);
        }
        else
        {
            hand.gameObject.SetActive(false);
            if (lockstate == 0)
            {
                lockstate = 2;

                StartCoroutine(changeState(2));
            }
        }
    }

    /// <summary>
    /// Starts at x -868, set by changeState(2), and adds 8.68 per step. After 100 steps x reaches 0
    /// and the return to the fill phase is queued.
    /// </summary>
    private void setFPS2()
    {
        if (dragonPaper.baseClipRegion.x < 0)
        {
            hand.gameObject.SetActive(true);
            dragonPaper.baseClipRegion = new Vector4(-868 + 868 * speed2 * 0.01f, 0, 868, 600);
            speed2++;
            hand.setHand(speed2 * 0.01f);
        }
        else
        {
            hand.gameObject.SetActive(false);
            if (lockstate == 2)
            {
                lockstate = 0;
                speed2 = 0;
                StartCoroutine(changeState(1));
            }
        }
    }

    /// <summary>
    /// Both branches wait 0.5 s, and during that wait lockstate keeps setFPS and setFPS2 from
    /// queueing another change.
    /// </summary>
    private IEnumerator changeState(int to)
    {
        if(to ==1)
        {
            yield return new WaitForSeconds(0.5f);
            hand.gameObject.SetActive(true);
            hand.setHand(0);
            bluePrint.fillAmount = 0;
            state = 0;
        }

        if(to ==2)
        {
			setBrushSpritename();
            yield return new WaitForSeconds(0.5f);
            hand.gameObject.SetActive(true);
            dragonPaper.baseClipRegion = new Vector4(-868, 0, 868, 600);
            hand.setHand(0);
            state = 2;
        }
    }

    
	void Update () {
	
	}
    void FixedUpdate()
    {
        if (canPlayFlash)
        {
            if (state == 0)
            {
                setFPS();
            }
            if (state == 2)
            {
                setFPS2();
            }
        }
    }
}
