/*
 * Places the hand on the line from beg to end: 0 gives beg, 1 gives end and 0.5 the midpoint.
 */
using UnityEngine;

public class HandPos : MonoBehaviour {

    public Transform beg;
    public Transform end;
    public Transform hand;
	void Start () {
	
	}

	public void setHand(float num)
    {
        hand.position = beg.position + num * (end.position - beg.position);
    }
	void Update () {
	
	}
}
