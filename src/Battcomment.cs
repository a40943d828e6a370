/*
 * Runs the star-rating reveal: setAnimaIni drops the vic object from y 600 toward y 195.6, then
 * reveals three to five star sprites one by one, each shrinking from scale 3 into place. The end
 * field reports progress to other code: 1 while animating, 2 once the last shown star settles.
 * list must hold at least five sprites, each carrying a smallStar component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Battcomment : MonoBehaviour
{
    public Vic vic;
	public List<UISprite> list=new List<UISprite>();
	public int end=0;  //1开始出现动画    2完成动画，可以出战斗

    /// <summary>
    /// Number of stars revealed, set by setscale from the rating.
    /// </summary>
    private int top=5;
    void Start()
    {
    }
    
    public void setAnimaIni(int i){
        end=1;
        vic.transform.localPosition=new Vector3(510,600,0);
        setscale(i);
    }

    private void setscale(int i)
    {
        foreach (UISprite item in list)
        {
            item.alpha=0;
        }


        foreach (UISprite item in list)
        {
            item.transform.localScale = new Vector3(3, 3, 3);
            item.transform.localPosition=new Vector3(0,800,0);
        }


        list[0].fillAmount = 1;
        list[0].GetComponent<smallStar>().setValue(1);
        list[1].fillAmount = 1;
        list[1].GetComponent<smallStar>().setValue(1);
        list[2].fillAmount = 1;
        list[2].GetComponent<smallStar>().setValue(1);

        // Maps the rating to visible stars: 3 or any unknown value shows three, 4 shows four, 5
        // shows five with the fifth half filled, and 6 shows five full.
        switch (i)
        {
            case 3:
                list[3].fillAmount = 0;
                list[4].fillAmount = 0;
                list[3].GetComponent<smallStar>().setValue(0);
                list[4].GetComponent<smallStar>().setValue(0);
                top = 3;
                break;
            case 4:
                list[3].fillAmount = 1;
                list[4].fillAmount = 0;
                list[3].GetComponent<smallStar>().setValue(1);
                list[4].GetComponent<smallStar>().setValue(0);
                top = 4;
                break;
            case 5:
                list[3].fillAmount = 1;
                list[4].fillAmount = 0.5f;
                list[3].GetComponent<smallStar>().setValue(1);
                list[4].GetComponent<smallStar>().setValue(0.5f);
                top = 5;
                break;
            case 6:
                top = 5;
                list[3].fillAmount = 1;
                list[4].fillAmount = 1;
                list[3].GetComponent<smallStar>().setValue(1);
                list[4].GetComponent<smallStar>().setValue(1);
                break;
            default:
                top = 3;
                list[3].fillAmount = 0;
                list[4].fillAmount = 0;
                list[3].GetComponent<smallStar>().setValue(0);
                list[4].GetComponent<smallStar>().setValue(0);
                break;
        }

        // All stars start inactive; showguys activates only the first top of them.
        foreach (UISprite sp in list)
        {
            sp.gameObject.SetActive(false);
        }

        StartCoroutine(setVic());
    }

    private IEnumerator setVic() {
        while (true) {
            // Moves down 30 units per frame until within 32 of y 198. From 600 that takes 13 steps
            // to reach y 210, then it snaps to 195.6 and starts the star reveal.
            if (Mathf.Abs(vic.transform.localPosition.y - 198) < 32)
            {
                vic.transform.localPosition = new Vector3(510, 195.6f, 0);
                StartCoroutine(showguys());
                break;
            }
            else {
                vic.transform.localPosition = new Vector3(510, vic.transform.localPosition.y-30f , 0);
                yield return 0;
            }
                
        }
    }
    private IEnumerator showguys() {
		
        int i=0;
        foreach (UISprite s in list)
        {
            // Stars appear 0.2 s apart; the loop stops at the first index at or beyond top.
            if (i < top)
            {
                i++;
                s.alpha=1;
                s.gameObject.SetActive(true);
                StartCoroutine(showAnima(s.transform));
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                break;
            }
        }			
    }
	
    private IEnumerator showAnima(Transform tran)
    {
        // Each star starts at scale 3 and y 800 and steps 0.6 smaller and 200 lower per frame:
        // 2.4/600, 1.8/400, 1.2/200. On the fourth pass |1.2 - 1| < 0.5, so it snaps to scale 1 at
        // the origin and starts its smallStar.
        for (int i = 0; i < 4; i++)
        {
            if (Mathf.Abs(tran.localScale.x - 1) < 0.5f)
            {
                tran.localScale = new Vector3(1, 1, 1);
                tran.localPosition = new Vector3(0,0,0);
                tran.GetComponent<smallStar>().setStart();

                // Only the star at index top - 1, the last one revealed, marks the animation
                // finished.
                if (tran == list[top - 1].transform) { 
                    end=2; 
                }
            }
            else
            {
                tran.localPosition = new Vector3(tran.localPosition.x,tran.localPosition.y-200,tran.localPosition.z);
                tran.localScale = new Vector3(tran.localScale.x - 0.6f, tran.localScale.y - 0.6f, tran.localScale.z - 0.6f);
            }
            yield return new WaitForSeconds(0);
        }
    }

    /// <summary>
    /// Puts the vic object and every star at their final positions with full values, without
    /// running any animation.
    /// </summary>
    public void SetDefault()
    {
        vic.transform.localPosition = new Vector3(510, 195.6f, 0);
        foreach (UISprite s in list){
            s.GetComponent<smallStar>().setValue(1);
                s.transform.localPosition = new Vector3(0, 0, 0);
                
            }
    }


    void Update()
    {

    }
}
