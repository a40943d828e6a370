/*
 * Plays a "+n" pickup label: it rises, flies spinning to one of the target transforms, pulses that
 * target, then updates a count label in the DNABook UI. setvalue arms it with an amount and type,
 * and setAnima starts it. Update advances the state: 10 waits for the resting position to be
 * captured and 0 keeps the label hidden there. State 2 rises, 3 flies, and 4 waits for the
 * setScale coroutine, which resets everything to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class anifly : MonoBehaviour {
    public UILabel labss;
    public List<Transform> targets;
    int num;
    Vector3 org;
    Transform Tar;
    public int play = 0;

    int state = 0;
    int i = 0, j = 0;
    int type = -1;
    bool capture = false;

	void Start () {
		
	}

    /// <summary>
    /// Position capture waits a frame via a capture flag, so the label's layout position is read in
    /// Update, not during enable.
    /// </summary>
    void OnEnable()
    {
        Ini();
        capture = true;
        state=10;
    }

    void Ini()
    {
        labss.alpha = 0;
    }

    void getss()
    {
        org = labss.transform.localPosition;
    }

    public void setvalue(int nu, int typ)
    {
        labss.alpha = 0;
        num = nu;
        if (nu > 0)
        {
            type = typ;
            labss.text = "+" + nu;
            if (typ != -1)
            {
                play = 1;
                // Types 0–3 map to targets 3–0. A type of -1 leaves play at 0 and the state
                // unchanged, so setAnima then does nothing.
                Tar = targets[3 - typ];
                state = 1;
            }
        }
    }

    public void setAnima()
    {
        if (num > 0 && type != -1)
        {
            labss.alpha = 1;
            state = 2;
            labss.transform.localRotation = Quaternion.Euler(0,0,0);
        }
    }

    void setAni_A()
    {
        i++;
        // Steps with i from 1 to 19 each lift the label 4 units, 76 in all, before the flight
        // begins.
        if (i < 20)
        {
            labss.transform.localPosition = new Vector3(labss.transform.localPosition.x, labss.transform.localPosition.y + 4, labss.transform.localPosition.z);

        }
        else
        {
            state = 3;
            i = 30;
        }
    }

    void setAni_B()
    {
        // The catch radius of 25 spans 50 units, wider than the 35-unit step, so the label cannot
        // jump past the target.
        if ((Tar.localPosition + new Vector3(0, -0, 0) - labss.transform.localPosition).magnitude < 25f)
        {
            state = 4;
            setbeg();
        }
        else
        {
            labss.transform.localPosition += (Tar.localPosition - labss.transform.localPosition).normalized * 35f;
            labss.transform.Rotate(0,0,-12);
        }
    }

    public void setbeg() 
    {
        StartCoroutine(setScale());
    }

    IEnumerator setScale()
    {
        targets[3 - type].localScale = new Vector3(1.1f, 1.1f, 1.1f);
        yield return new WaitForSeconds(0.1f);
        targets[3 - type].localScale = new Vector3(1f, 1f, 1);
        labss.alpha = 0;
        int number = CacheManager.SP.dnaNums[type];
        number += num;
        (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaCollectCs.dnaLabels[3 - type].text = String.Format("{0:N0}", number);
        labss.text = string.Empty;
        labss.transform.localRotation = Quaternion.Euler(0,0,0);
        // Restores the label to the position captured after enabling, ready for the next setvalue.
        labss.transform.localPosition = org;
        play = 0;
        state = 0;
        i = 0;
    }

	// Update is called once per frame
	void Update () {
        if (capture)
        {
            getss();
            capture = false;
            if (state == 10)
                state = 0;
        }

        if (state == 0)
        {
            labss.alpha = 0;
            labss.transform.localPosition = org;
        }
        if (state == 2)
        {
            setAni_A();
        }
        if (state == 3)
        {
            setAni_B();
        }
	}
}
