/*
 * After a delay picked once in Start (150 to 299 frames), the dragon is shown at startPos and
 * slides 0.02 units per frame toward endPos. Its materials' alpha follows its progress along the
 * path. Near the path's end it is hidden and the frame count restarts, so the cycle repeats with
 * the same delay.
 */
using UnityEngine;

public class DragonCang : MonoBehaviour {
	public Transform dragon;
	public SkinnedMeshRenderer r;
	public Transform startPos;
	public Transform endPos;
	float distance;
	private Vector3 transVector = new Vector3(0,0,0);
	float dis;
	private bool isSwim;
	int a;
	int ran;
	int count;
	int cu;
	// Use this for initialization
	void Start () {
		ran = Random.Range(150,300);
		CaculateLength();
		dragon.gameObject.SetActive(false);
		a=1;
	}

	void CaculateLength () {
		// Only x and y are measured, so any z offset between the two points is ignored.
		distance = Mathf.Sqrt (Mathf.Pow(endPos.position.x - startPos.position.x,2) + Mathf.Pow(endPos.position.y - startPos.position.y,2));
		transVector = endPos.position - startPos.position;
	}
	
	void setFps ()
	{
		count++;
		if(count == ran)
		{
			dragon.gameObject.SetActive(true);
			dragon.transform.position = startPos.position;
			isSwim = true;
		}
		Move ();
		caculatePosRate ();
		SetDisable ();
	}
	
	void Move ()
	{

		if (isSwim)
		{
			cu++;
			Vector3 pos = dragon.position;
			pos += transVector.normalized * 0.02f;
		     dragon.position = pos;
	   }
	}
	
	void SetDisable ()
	{
		// Resetting count to zero restarts the delay before the next appearance.
		if (isSwim && Mathf.Abs (dis - distance) < 0.1f)
		{
			dragon.transform.position = startPos.position;
			dragon.gameObject.SetActive(false);
			isSwim = false;
			count = 0;
			cu = 0;
		}
	}
	
	void caculatePosRate ()
	{
		if (isSwim)
		{
			dis  = Mathf.Sqrt (Mathf.Pow (dragon.position.x - startPos.position.x,2) + Mathf.Pow 
			   	 (dragon.position.y - startPos.position.y,2));
			float rate = dis / distance;
		    setColorByRate ( rate);
		}

	}
	
	void setColorByRate (float rat)
	{
		if (isSwim)
		{
			float p;
			// Near either end, at progress below 0.15 or above 0.85, alpha is fixed at 5/255.
			if (Mathf.Abs(rat - 0.5f) > 0.35f)
			{
			    Color ccc = new Color(1f,1f,1f, 5.0f / 255);
                foreach(Material m in r.materials )
                {
                    m.color = ccc;
                }
			}
			else
			{
				// For example, at rat 0.6 the offset is 0.1, squared is 0.01, times 20 is 0.2, so
				// p = 50 + 50*0.8 = 90.
				p = 50 + 50 * (1 - Mathf.Abs(rat - 0.5f) * Mathf.Abs(rat - 0.5f) * 20);
			    Color cc = new Color(1f,1f,1f, p / 255);
                    foreach(Material m in r.materials )
                    {
                        m.color = cc;
                    }
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
        if (a == 1)
        {
            setFps();
        }
	}
}
