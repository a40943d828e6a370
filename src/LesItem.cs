/*
 * Controls one talent slot whose child sprites switch between a lit and a dim pair, with a hidden
 * outline and a count label in the form current/max. Child lookup happens once on first use, and
 * every public method triggers it, so calls work even before OnEnable.
 */
using UnityEngine;

public class LesItem : MonoBehaviour {
    public UISprite up;
    public UISprite down;
    public UISprite build;
    public UISprite build1;
    public UISprite outline;
    public UILabel label;
    public object Data;
    private bool isFull = false;
    /// <summary>
    /// 0 until Ini has found the children and applied the dim state, then 1.
    /// </summary>
    private int a=0;
	// Use this for initialization
	void OnEnable () {
        Ini();
	}
    void Ini()
    {
        // The lookup runs only once, so later enables keep whatever lit or dim state was last set.
        if (a == 0)
        {
            FindIni();
            goHide();
            a = 1;
        }
    }
    void FindIni()
    {
        up = transform.Find("up").GetComponent<UISprite>();
        down = transform.Find("down").GetComponent<UISprite>();
        build = transform.Find("build").GetComponent<UISprite>();
        build1 = transform.Find("build1").GetComponent<UISprite>();
        outline = transform.Find("out").GetComponent<UISprite>();
        label = transform.Find("Label").GetComponent<UILabel>();
        // The outline is hidden by shrinking it to a hundredth of its size rather than
        // deactivating it; SetoutLine toggles the same scale.
        outline.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }
    void goHide()
    {
        up.gameObject.SetActive(false);
        down.gameObject.SetActive(true);
        build.gameObject.SetActive(false);
        build1.gameObject.SetActive(true);


    }
    public void StartIni()
    {
        Ini();
        setValue();
    }
    /// <summary>
    /// Replaces the part of the label before the slash and keeps the maximum. With text 2/5 and a
    /// TalentVo num of 3 the label becomes 3/5; with en false it becomes 0/5. Data must be a
    /// TalentVo and the text must contain a slash, or the cast or s[1] fails.
    /// </summary>
    public void setValue(bool en=true)
    {
        if (en)
        {
            string v =( Data as TalentVo).num;
            // Before Ini has run, the cached label may be unset, so the label child is read
            // directly.
            if(a==0)
            {
                UILabel label1 = transform.Find("Label").GetComponent<UILabel>();
                string[] s = label1.text.Split('/');
                label1.text = v + "/" + s[1];
            }
            else
            {
                string[] s = label.text.Split('/');
                label.text = v + "/" + s[1];
            }
        }
        else
        {
            string[] s = label.text.Split('/');
            label.text = "0/" + s[1];
        }
      
    }
    public void showNeeds(int light)
    {
        Ini();
        if (light>0)
        {
            goShow();
        }
        else
        {
            goHide();
        }
    }
    void goShow()
    {
        up.gameObject.SetActive(true);
        down.gameObject.SetActive(false);
        build.gameObject.SetActive(true);
        build1.gameObject.SetActive(false);
    }
    public void SetoutLine(bool so)
    {
        Ini();
        if (so)
        {
            outline.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            outline.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        }
    }
    public bool getIsFull()
    {
        Ini();
        // Compares the two sides as strings, so 5/5 is full but 05/5 is not.
        string[] s = label.text.Trim().Split('/');
        if (s[0] == s[1]) isFull = true;
        else isFull = false;
        return isFull;
    }
	void Update () {
	
	}
}
