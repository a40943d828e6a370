/*
 * Shows one of seven background sprites chosen by a 1-based index and tints the quality sprite by
 * a letter grade.
 */
using System.Collections.Generic;
using UnityEngine;

public class equipDino : MonoBehaviour
{
	public UISprite[] back = new UISprite[7];

	public UISprite quality;

	public List<Color> cols;

	private static Dictionary<string, int> wr;

	private int initState = 1;

	public static string NAME = "equipDino";

	private void Start()
	{
	}

	private void Ini()
	{
		if (initState == 1)
		{
			initState = 2;
		}
	}

	private void Find()
	{
		for (int i = 0; i < back.Length; i++)
		{
			back[i] = base.transform.Find("d" + (i + 1)).GetComponent<UISprite>();
		}
	}

	/// <summary>
	/// C, B, A and S map to cols 0 to 3, so cols needs four colours; any other string leaves the
	/// colour unchanged.
	/// </summary>
	public void setQuality(string qu)
	{
		switch (qu)
		{
		case "C":
			quality.color = cols[0];
			break;
		case "B":
			quality.color = cols[1];
			break;
		case "A":
			quality.color = cols[2];
			break;
		case "S":
			quality.color = cols[3];
			break;
		}
	}

	/// <summary>
	/// k is 1-based: k = 3 shows back[2] and hides the rest; k outside 1 to 7 hides them all.
	/// </summary>
	public void StartIni(int k)
	{
		for (int i = 0; i < back.Length; i++)
		{
			if (i == k - 1)
			{
				back[i].gameObject.SetActive(value: true);
			}
			else
			{
				back[i].gameObject.SetActive(value: false);
			}
		}
	}

	private void OnEnable()
	{
		Ini();
	}

	private void Update()
	{
	}
}
