/*
 * Shows one of three states by toggling sp and tinting three sprites, and can flash two of them.
 * setState switches sp on only for state 0 and resets every tint to cols[0]. setMidColor(2) starts
 * a blink on dna and midsP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DnaState : MonoBehaviour {
	public GameObject sp;
	public UISprite dna;
	public UISprite SpinVar;
	public UISprite midsP;
	/// <summary>
	/// setState needs at least one entry and the blink needs two.
	/// </summary>
	public List<Color> cols=new List<Color>();

	// Use this for initialization
	void Start () {
	
	}

	public void setState(int i)
	{
		switch (i) {
		case 0:
			sp.gameObject.SetActive (true);
			break;
		case 1:
			sp.gameObject.SetActive (false);
			break;
		case 2:
			sp.gameObject.SetActive (false);
			break;
		}
		dna.color = cols [0];
		SpinVar.color = cols [0];
		midsP.color = cols [0];
	}
	public void setMidColor(int i)
	{
		if (i == 2) {
			StartCoroutine (setCol ());
		}
	}
	/// <summary>
	/// Steps every 0.1 s. On counts 3, 6 and 9 it uses cols[1], otherwise cols[0]. At count 12 it
	/// sets cols[1] and stops, after about 1.1 s.
	/// </summary>
	IEnumerator setCol()
	{
		int ok=0;
		while (true) {
			ok++;
			if (ok < 12) {
				if (ok % 3 == 0) {
					dna.color = cols [1];
					midsP.color = cols [1];
				} else {
					dna.color = cols [0];
					midsP.color = cols [0];
				}
			} else {
				dna.color = cols [1];
				midsP.color = cols [1];
				break;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
