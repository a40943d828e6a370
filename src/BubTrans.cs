/*
 * Slides a sprite strip between two fixed heights and picks one of three sprite sets for it.
 * Enabling, setSprite and StartBubble all run Ini, which looks up the three child sprites once and
 * moves the strip back to its start height. StartBubble sets ok to 1, and Update then moves the
 * strip 6 units a frame toward the target until it snaps there and clears ok. The object named
 * "dd5" moves the other way and uses a shifted sprite table.
 */
using UnityEngine;

public class BubTrans : MonoBehaviour {
	public UISprite trans;
	public UISprite dna;
	public UISprite hand;
	/// <summary>
	/// Set to 1 by StartBubble and back to 0 once the strip reaches target_hight. Update only
	/// animates while it is 1.
	/// </summary>
	public int ok;
	public string beg=string.Empty;
	private float start_hight=-345;
	private float target_hight;
	/// <summary>
	/// 0 until FindIni has run, then 1, so the child lookups happen once per component while the
	/// position reset in PosIni happens on every Ini call.
	/// </summary>
	private int a;
	private int count;

	void OnEnable()
	{
		this.Ini ();
		setSprite (0);
	}

	void Ini()
	{
		if (a == 0) {
			this.FindIni ();
			a = 1;
		}
		this.PosIni ();
	}

	void FindIni()
	{
		trans = this.transform.Find("Foreground").GetComponent<UISprite>();
		dna = this.transform.Find("Foreground/dna").GetComponent<UISprite>();
		hand = this.transform.Find ("Foreground/Sprite").GetComponent<UISprite> ();
	}


	void PosIni()
	{
		// "dd5" climbs from -560 to -345. Every other object drops from -345 to -560. The start
		// height is written right away, so each Ini call restarts the slide.
		if (this.name == "dd5") {
			start_hight = -560f;
			target_hight = -345f;

		} else {
			start_hight = -345f;
			target_hight = -560f;
		}
		this.trans.transform.localPosition = new Vector3 (0, start_hight, 0);
	}


	// Use this for initialization
	void Start () {
	
	}




	/// <summary>
	/// The default -1 blanks all three sprites. A value outside -1..2 changes nothing, but Ini has
	/// still reset the strip position.
	/// </summary>
	public void setSprite(int n=-1)
	{
		// Because Ini resets the position, choosing a sprite set during a running slide moves the
		// strip back to its start while ok stays 1, so the slide starts over.
		this.Ini ();
		if (this.name != "dd5") {
				switch (n) {
					case -1:
						this.trans.spriteName = "none";
						this.dna.spriteName = string.Empty;
						this.hand.spriteName = "none";
						break;
					case 0:
						this.trans.spriteName = "DNA_01__0003_g_front";
						this.dna.spriteName = "DNA_01_002";
						this.hand.spriteName = "DNA_01__0002_g_back";
						break;
					case 1:
						this.trans.spriteName = "DNA_01__0005_b_front";
						this.dna.spriteName = "DNA_01_004";
						this.hand.spriteName = "DNA_01__0004_b_back";
						break;
					case 2:
						this.trans.spriteName = "DNA_01__0006_p_front";
						this.dna.spriteName = "DNA_01_003";
						this.hand.spriteName = "DNA_01__0007_p_back";
						break;

				}
		} else {
			switch (n) {
					case -1:
						this.trans.spriteName = "none";
						this.dna.spriteName = string.Empty;
						this.hand.spriteName = "none";
						break;
					case 0:
						this.trans.spriteName = "DNA_01__0005_b_front";
						this.dna.spriteName = "DNA_01_004";
						this.hand.spriteName = "DNA_01__0004_b_back";
						break;
					case 1:
						this.trans.spriteName = "DNA_01__0006_p_front";
						this.dna.spriteName = "DNA_01_003";
						this.hand.spriteName = "DNA_01__0007_p_back";
						break;
					case 2:
						this.trans.spriteName = "DNA_01__0001_o_front";
						this.dna.spriteName = "DNA_01_001";
						this.hand.spriteName = "DNA_01__0000_o_back";
						break;
				}
		}
	}

	public void StartBubble(int i)
	{
		this.Ini ();
		ok = 1;
	}
	/// <summary>
	/// Direction is picked by name to match PosIni: "dd5" moves up with setFps, and all others move
	/// down with setFpsSpecial.
	/// </summary>
	void setAnimation()
	{
		if (this.name == "dd5") {
			this.setFps ();
		} else
		{
			this.setFpsSpecial ();
		}
	}

	void setFps()
	{
		float hittemp = trans.transform.localPosition.y;
		if (hittemp < target_hight) {
			Vector3 temp = trans.transform.localPosition;
			// Snaps once it is within 6.5 of the target. From -560, 35 steps of 6 reach -350,
			// which is 5 short, so the next frame jumps to -345 and clears ok.
			if (Mathf.Abs (hittemp - target_hight) < 6.5f) {
				trans.transform.localPosition = new Vector3 (0, target_hight, 0);
				this.ok = 0;

			} else {
				temp.y += 6f;
				trans.transform.localPosition = temp;
			}
		} else {
			trans.transform.localPosition = new Vector3 (0, target_hight, 0);
			this.ok = 0;
		}
	}

	void setFpsSpecial()
	{
		float hittemp = trans.transform.localPosition.y;
		if (hittemp > target_hight) {
			Vector3 temp = trans.transform.localPosition;
			if (Mathf.Abs (hittemp - target_hight) < 6.5f) {
				trans.transform.localPosition = new Vector3 (0, target_hight, 0);
				this.ok = 0;

			} else {
				temp.y -= 6f;
				trans.transform.localPosition = temp;
			}
		} else {
			trans.transform.localPosition = new Vector3 (0, target_hight, 0);
			this.ok = 0;
		}
	}
		
	// Update is called once per frame
	void Update () {
		// a == 1 ensures trans was found before any movement reads its position.
		if (this.a == 1 && this.ok == 1) {
			this.setAnimation ();
		}
	}
}
