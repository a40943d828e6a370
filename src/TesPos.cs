/*
 * Scrolls two pairs of transforms upward in an endless loop, one step per frame. Start places
 * Sp1/Sp2 on the pos1/pos2 anchors and Bu1/Bu2 on posa/posb. Update then calls setFps, which moves
 * both members of each pair up. Once the trailing member nears the top anchor, setFps snaps it
 * onto that anchor and sends the other member back to the lower one.
 */
using UnityEngine;

public class TesPos : MonoBehaviour
{
    public Transform pos1;
    public Transform pos2;
    public Transform Sp1;
    public Transform Sp2;
    public Transform Bu1;
    public Transform Bu2;
    public Transform posa;
    public Transform posb;
    /// <summary>
    /// 0 while Sp2 is the one heading for pos1, 1 while Sp1 is; bubstate plays the same role for
    /// Bu2/Bu1 heading for posa.
    /// </summary>
    int state;
    int bubstate;

    void Start()
    {
        Sp1.localPosition = pos1.localPosition;
        Sp2.localPosition = pos2.localPosition;

        Bu1.localPosition = posa.localPosition;
        Bu2.localPosition = posb.localPosition;
    }

    void setFps()
    {
        if (state == 0)
        {
            Vector3 temp1 = Sp1.localPosition;
            temp1.y += 0.9f;
            Sp1.localPosition = temp1;

            Vector3 temp2 = Sp2.localPosition;
            temp2.y += 0.9f;
            Sp2.localPosition = temp2;
            // The 1.2 window on each side is wider than the 0.9 step, so the crossing can't be
            // skipped. For example, with pos1.y at 0 and Sp2 starting at -9, the ninth step
            // reaches -0.9 and triggers the swap.
            if (Mathf.Abs(temp2.y - pos1.localPosition.y) < 1.2f)
            {
                Sp2.localPosition = pos1.localPosition;
                Sp1.localPosition = pos2.localPosition;
                state = 1;
            }
        }
        else if (state == 1)
        {
            Vector3 temp1 = Sp1.localPosition;
            temp1.y += 0.9f;
            Sp1.localPosition = temp1;

            Vector3 temp2 = Sp2.localPosition;
            temp2.y += 0.9f;
            Sp2.localPosition = temp2;
            if (Mathf.Abs(temp1.y - pos1.localPosition.y) < 1.2f)
            {
                Sp1.localPosition = pos1.localPosition;
                Sp2.localPosition = pos2.localPosition;
                state = 0;
            }
        }

        if (bubstate == 0)
        {
            Vector3 temp1 = Bu1.localPosition;
            temp1.y += 0.5f;
            Bu1.localPosition = temp1;

            Vector3 temp2 = Bu2.localPosition;
            temp2.y += 0.5f;
            Bu2.localPosition = temp2;
            // Same swap for the Bu pair, with a 0.5 step and a 1.6 window, again wider than the
            // step.
            if (Mathf.Abs(temp2.y - posa.localPosition.y) < 1.6f)
            {
                Bu2.localPosition = posa.localPosition;
                Bu1.localPosition = posb.localPosition;
                bubstate = 1;
            }
        }
        else if (bubstate == 1)
        {
            Vector3 temp1 = Bu1.localPosition;
            temp1.y += 0.5f;
            Bu1.localPosition = temp1;

            Vector3 temp2 = Bu2.localPosition;
            temp2.y += 0.5f;
            Bu2.localPosition = temp2;
            if (Mathf.Abs(temp1.y - posa.localPosition.y) < 1.6f)
            {
                Bu1.localPosition = posa.localPosition;
                Bu2.localPosition = posb.localPosition;
                bubstate = 0;
            }
        }



    }

    void Update()
    {
        setFps();
    }
}
