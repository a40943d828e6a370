/*
 * Shows one digit out of ten. The first enable finds children x0–x9 by path. setAct activates only
 * the chosen digit and copies its sprite name onto the "sprite" child, with 0 shown by default.
 */
using System.Collections.Generic;
using UnityEngine;

public class nums : MonoBehaviour
{
    int inited =0;
    public List<UISprite> xx =new List<UISprite>();
    void Start()
    {

    }

    void OnEnable()
    {
        Ini();
    }

    void Ini()
    {
        if (inited ==0)
        {
            FindIni();
            inited = 1;
        }
    }

    void FindIni()
    {
        for (int i = 0; i < 10; i++)
        {
            UISprite temp = GameObject.Find(this.name+"/x" + i).GetComponentInChildren<UISprite>();
            xx.Add(temp);
        }
        setdefault();
    }

    public void setAct(int s)
    {
        Ini();
        UISprite temp =this.transform.Find("sprite").GetComponent<UISprite>();
        for (int i = 0; i < xx.Count; i++)
        {
            // An s outside 0 to xx.Count-1 hides every digit and leaves the "sprite" child
            // unchanged.
            if (s == i)
            {
                xx[i].gameObject.SetActive(true);
                temp.spriteName = xx[i].spriteName;
            }
            else
            {
                xx[i].gameObject.SetActive(false);
            }
        }
    }

    void setdefault()
    {
        UISprite temp = this.transform.Find("sprite").GetComponent<UISprite>();
        temp.spriteName = xx[0].spriteName;
        for (int i = 0; i < xx.Count; i++)
        {
            if (i == 0)
            {
                xx[i].gameObject.SetActive(true);
            }
            else
            {
                xx[i].gameObject.SetActive(false);
            }
        }
    }




    // Update is called once per frame
    void Update()
    {

    }
}
