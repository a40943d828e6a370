/*
 * Holds the background, the title strip, and the title and content labels of one info panel.
 */
using UnityEngine;

public class ShowInfoItem : MonoBehaviour
{
	public UISprite back;
	public UISprite backTitle;
	
	public UILabel labTitle;
	public UILabel labCont;

}
