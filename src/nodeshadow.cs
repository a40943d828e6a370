/*
 * Tints every sprite in sps with clors[i]. For i below 3 the second sprite gets one sprite name
 * and keeps that tint; otherwise it gets another name and is reset to white.
 */
using UnityEngine;
using System.Collections.Generic;

public class nodeshadow : MonoBehaviour {
	public List<UISprite> sps;
	public List<Color> clors;
	// Use this for initialization
	void Start () {
	
	}

	public void setColor(int i)
	{
		if (i < 3) {
			sps [1].spriteName = "public_01_64";
			foreach (var item in sps) {
				item.color = clors [i];
			}
		} else {
			foreach (var item in sps) {
				item.color = clors [i];
			}
			sps [1].spriteName = "JD_01_032";
			sps [1].color = Color.white;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
