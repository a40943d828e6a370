/*
 * Sweeps a panel's clip offset from the first to the second entry of tarPanelOffset on each
 * FixedUpdate while playing, then jumps back and repeats, giving a looping shine. startLight and
 * endLight switch the panel and the loop on and off.
 */
using UnityEngine;
using System.Collections.Generic;


public class LightSet : MonoBehaviour {

    public UIPanel panel;

    /// <summary>
    /// Needs at least two entries: the start and the end offset.
    /// </summary>
    [SerializeField]
    private List<Vector2> tarPanelOffset = new List<Vector2>();
    private float speed = 8;

    private bool isplay;
    private int limt = 10;

    private int state;

	void Start () {
        panel.enabled = false;
	}

    private void setpanelIni()
    {
    }
    public void startLight()
    {
        isplay = true;
        state = 0;
        panel.enabled = true;
    }
    public void endLight()
    {
        isplay = false;
        panel.clipOffset = tarPanelOffset[0];
        state = 0;
        panel.enabled = false;
    }

    private void setFPS()
    {
        if (state == 0)
        {
            panel.clipOffset = tarPanelOffset[0];
            state = 1;
        }
        if (state == 1)
        {
            if (Mathf.Abs(panel.clipOffset.x - tarPanelOffset[1].x) < limt)
            {
                panel.clipOffset = tarPanelOffset[1];
                state = 0;
            }
            else
            {
                // Moves 8 units per fixed step from the first offset toward the second. Within 10
                // units in x it snaps to the end, and the next step starts again from the first
                // offset.
                panel.clipOffset += ((tarPanelOffset[1]) - (tarPanelOffset[0])).normalized * speed;
            }
            
        }
    }

	void Update () {
	
	}
    void FixedUpdate()
    {
        if (isplay)
        {
            setFPS();
        }
    }
}
