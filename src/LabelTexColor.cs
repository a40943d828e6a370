/*
 * Flashes an attached UILabel whenever its text changes. Each frame compares the text with the
 * last seen value. On a change it counts 20 frames, switching to colChange at frames 5 and 15 and
 * back to the original color at 10 and 20, then resets.
 */
using UnityEngine;
public class LabelTexColor : MonoBehaviour {

    public UnityEngine.Color colChange;
    
    private UILabel label;
    private UnityEngine.Color orgColor;

    /// <summary>
    /// Last seen text. It starts as the label text read in Start, so that first value does not
    /// trigger a flash.
    /// </summary>
    private string defu = string.Empty;
    private bool islight = false;

    private int count = 0;

	// Use this for initialization
	void Start () {
        label = gameObject.GetComponent<UILabel>();
        defu = label.text;
        orgColor = label.color;
	}

    void setFPS()
    {
        count++;
        // Frame 21 ends the flash and clears the counter, so text changes are checked again from
        // the next frame.
        if (count <= 20)
        {
            if (count == 5 || count == 15)
            {
                label.color = this.colChange;
            }
            if (count == 10 || count == 20)
            {
                label.color = this.orgColor;
            }
        }
        else
        {
            islight = false;
            count = 0;
        }
    }

    void testValue()
    {
        // No check runs during a flash. defu keeps the old text, so a change made mid-flash starts
        // a new flash afterwards.
        if (!islight)
        {
            string str = label.text;
            if (str != defu)
            {
                islight = true;
                defu = str;
            }
        }
    }
    // Update is called once per frame
    void Update () {
        testValue();
        if (islight)
        {
            setFPS();
        }
	}
}
