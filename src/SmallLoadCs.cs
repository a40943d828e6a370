/*
 * Loading indicator window. When enabled, it finds its two circle sprites by child path and resets
 * two counters; it releases the sprite references when disabled, so they are looked up again on
 * the next enable.
 */
using UnityEngine;

public class SmallLoadCs : UIBaiscCs {

	public static string NAME = "SmallLoadCs";
	
	private UISprite maxCircle;
	private UISprite minCircle;

	private int leftZ=0;
	private int rightZ=0;

	private void OnEnable()
	{
		leftZ=0;
		rightZ=0;
		if(maxCircle==null)
		{
			// Throws if the child path "SmallLoadWindow/MaxCircle" is not found under this
			// transform.
			maxCircle=transform.Find("SmallLoadWindow/MaxCircle").GetComponent<UISprite>();
		}
		
		if(minCircle==null)
		{
			minCircle=transform.Find("SmallLoadWindow/MinCircle").GetComponent<UISprite>();
		}
	}

	private void OnDisable()
	{
		maxCircle=null;
		minCircle=null;
	}
}
