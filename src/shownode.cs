/*
 * Highlights one of four child sprites, k1 to k4, and passes the same index to shadow for tinting.
 * The sprites are found by scene path on the first enable. setAct does nothing until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class shownode :MonoBehaviour{
    public nodeshadow shadow;
    public List<UISprite> kspr=new List<UISprite>();
    private int a;
    void OnEnable()
    {
        if (a == 0)
        {
            Ini();
            a = 1;
        }
    }

    void Ini()
    {
        FindIni();
    }

    void FindIni()
    {
        for (int i = 0; i < 4; i++)
        {
            // The path uses this object's name, so GameObject.Find relies on that name leading to
            // this node's children.
            UISprite ppp = GameObject.Find(this.name+"/k" + (i + 1)).GetComponent<UISprite>();
            kspr.Add(ppp);
        }
    }
	// Use this for initialization
	void Start () {
	
	}

    public void setAct(int k)
    {
        // Guards against calls before the first enable has filled kspr.
        if (a == 1)
        {
            for (int i = 0; i < 4; i++)
            {
                if (i == k)
                {
                    kspr[i].gameObject.SetActive(true);
                }
                else
                {
                    kspr[i].gameObject.SetActive(false);
                }
            }
            // A k outside 0 to 3 hides all four sprites, but the value still goes to
            // shadow.setColor.
            shadow.setColor(k);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
