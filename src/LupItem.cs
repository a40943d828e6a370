/*
 * Drives an upgrade slot made of four sprite pairs (up/down, build/build1, num/num1, num2/num3)
 * that switch together between a lit and an unlit look. It also has a scaled outline and a label
 * showing current/max from a TalentVo. Ini caches the children and applies the unlit look only on
 * its first call. OnEnable and every public method go through it, so the public methods can run in
 * any order.
 */
using UnityEngine;

public class LupItem : MonoBehaviour {
    public UISprite up;
    public UISprite down;
    public UISprite build;
    public UISprite build1;
    public UISprite num;
    public UISprite num1;
    public UISprite num2;
    public UISprite num3;
    public UISprite outline;
    public UILabel label;
    public object Data;
    public int open;
    private bool isFull = false;
    /// <summary>
    /// Guard for Ini: 0 until the children are cached, 1 after.
    /// </summary>
    private int a = 0;
    // Use this for initialization
    void OnEnable()
    {
        Ini();
    }
    void Ini()
    {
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
        num = transform.Find("num").GetComponent<UISprite>();
        num1 = transform.Find("num1").GetComponent<UISprite>();
        num2 = transform.Find("num2").GetComponent<UISprite>();
        num3 = transform.Find("num3").GetComponent<UISprite>();
        outline = transform.Find("out").GetComponent<UISprite>();
        label = transform.Find("Label").GetComponent<UILabel>();
        outline.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f); 
    }
    /// <summary>
    /// Unlit look: the second member of each pair is shown, that is down, build1, num1 and num3.
    /// </summary>
    void goHide()
    {
        up.gameObject.SetActive(false);
        down.gameObject.SetActive(true);
        build.gameObject.SetActive(false);
        build1.gameObject.SetActive(true);
        num.gameObject.SetActive(false);
        num1.gameObject.SetActive(true);
        num2.gameObject.SetActive(false);
        num3.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ensures the children are cached, then copies Data's count into the label.
    /// </summary>
    public void StartIni()
    {
        Ini();
        setValue();
    }
    /// <summary>
    /// Keeps the text after the slash as the maximum: 0/3 with num 1 becomes 1/3, and false resets
    /// it to 0/3. A label without a slash makes s[1] fail, and Data must be a TalentVo.
    /// </summary>
    public void setValue(bool en = true)
    {
        if (en)
        {
            string v = (Data as TalentVo).num;
            if (a == 0)
            {
                // If Ini has not run, the label is read from the child directly because the cached
                // field may still be empty.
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
        
        // Positive values light the slot; zero or below switch it back to unlit.
        if (light > 0)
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
        num.gameObject.SetActive(true);
        num1.gameObject.SetActive(false);
        num2.gameObject.SetActive(true);
        num3.gameObject.SetActive(false);
    }
    public void SetoutLine(bool so)
    {
        // Ini runs first because outline is only cached there.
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
        // Full means both sides of the label match as strings after trimming the ends, for example
        // 3/3.
        string[] s = label.text.Trim().Split('/');
        if (s[0] == s[1]) isFull = true;
        else isFull = false;
        return isFull;
    }
    void Update()
    {

    }
}
