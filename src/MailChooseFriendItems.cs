/*
 * Clicking this row copies its name into MailUI's writeIptName input and plays the writeFriends
 * tween backwards.
 */
using UnityEngine;

public class MailChooseFriendItems : MonoBehaviour {
	
	public UILabel labName;

	void Start () 
	{
		UIEventListener.Get(this.gameObject).onClick = ChangeMailWriteName;
	}

	private void ChangeMailWriteName(GameObject btn)
	{
		MailUI temp = (GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME)) as MailUI;
		
		temp.writeIptName.value = labName.text;
		temp.writeFriends.GetComponent<UIPlayTween>().Play(false);
	}
}
