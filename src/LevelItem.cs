/*
 * Manages a level slot built from three sprite pairs (up/down, build/build1, num/num1) that flip
 * together between a shown and a hidden state. It also has a shrinkable outline and a label
 * holding current/max. Every public entry point calls Ini first, which finds the children and sets
 * the hidden state once, so callers may use the slot before it has been enabled.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {

    public UISprite up;
    public UISprite down;
    public UISprite build;
    public UISprite build1;
    public UISprite num;
    public UISprite num1;
    public UISprite outline;
    public UILabel label;
    public object Data;
    private bool isFull = false;
    /// <summary>
    /// Stays 0 until the children are cached and set hidden, then 1 for good.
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
        outline = transform.Find("out").GetComponent<UISprite>();
        label = transform.Find("Label").GetComponent<UILabel>();
        // The outline starts shrunk to 0.01 scale, so it is effectively invisible while its object
        // stays active.
        outline.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }
    void goHide()
    {
        up.gameObject.SetActive(false);
        down.gameObject.SetActive(true);
        build.gameObject.SetActive(false);
        build1.gameObject.SetActive(true);
        num.gameObject.SetActive(false);
        num1.gameObject.SetActive(true);


    }
    public void StartIni()
    {
        Ini();
        setValue();
    }
    /// <summary>
    /// Writes Data's num in front of the slash and keeps the maximum; for label 1/4 and num 2 the
    /// result is 2/4. Passing false writes 0/4 instead, reading the cached label, so Ini must
    /// already have run on that path.
    /// </summary>
    public void setValue(bool en = true)
    {
        if (en)
        {
            string v = (Data as TalentVo).num;
            if (a == 0)
            {
                // When called before Ini, the child label is fetched directly instead of through
                // the cached field.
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
    /// <summary>
    /// Any positive light shows the lit set; zero or negative shows the dim one.
    /// </summary>
    public void showNeeds(int light)
    {
        Ini();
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
        // Trims only the ends, then compares the halves as text: 4/4 returns true, 3/4 false.
        string[] s = label.text.Trim().Split('/');
        if (s[0] == s[1]) isFull = true;
        else isFull = false;
        return isFull;
    }
    void Update()
    {

    }
}
