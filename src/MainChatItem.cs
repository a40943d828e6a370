/*
 * Renders one chat line into the label on this object, from either a ChatVO or a socket ChatModel.
 * It shows the icon for world, private or system chat and puts a coloured sender name before the
 * message.
 */
using UnityEngine;

public class MainChatItem : MonoBehaviour 
{	
	public GameObject labWorld ;
	public GameObject labPerson;
	public GameObject labSystem;
	
	private UILabel myLab;

    private static System.Collections.Generic.Dictionary<string, int> wg;

	public void SetValue(ChatVO _chatVO)
	{
		labWorld .SetActive (false);
		labPerson.SetActive (false);
		labSystem.SetActive (false);		
		// The label is looked up on first use and cached for later calls.
		if (myLab==null)
		{
			myLab = this.gameObject.GetComponent<UILabel>();
		}
		string nameStr = "";
		switch (_chatVO.chatType) 
		{
		case ChatType.ChatWorld:
			labWorld .SetActive (true);
			// "[00ff00]" starts an NGUI colour and "[-]" ends it, so only the name and colon are
			// coloured.
			nameStr = "[00ff00]" + _chatVO.name + ":[-] ";
			break;
		case ChatType.ChatPerson:
			labPerson.SetActive (true);
			nameStr = "[ff00ff]" + _chatVO.name + ":[-] ";
                if (_chatVO.isMySend)
                {
                    nameStr = "[ff00ff]To " + _chatVO.name + ":[-] ";
                }
                else
                {
                    nameStr = "[ff00ff]" + _chatVO.name + ":[-] ";
                }
			break;
		case ChatType.ChatSystem:
			labSystem.SetActive (true);
			nameStr = "[ff8900]" + _chatVO.name + ":[-] ";
			break;
		}		
		myLab.text = nameStr + _chatVO.content;
	}

    public void SetValueSocket(ChatModel chatData)
    {
        labWorld.SetActive(false);
        labPerson.SetActive(false);
        labSystem.SetActive(false);
        if (myLab == null)
        {
            myLab = this.gameObject.GetComponent<UILabel>();
        }
        string nameStr = "";
        // "0", "1" and "2" match the world, private and system branches of SetValue.
        switch (chatData.dataType)
        {
            case "0":
                labWorld.SetActive(true);
                nameStr = "[00ff00]" + chatData.fromRoleName + ":[-] ";
                break;
            case "1":
                labPerson.SetActive(true);
                nameStr = "[ff00ff]" + chatData.fromRoleName + ":[-] ";
                // A private message sent by the local role is shown as "To" followed by the
                // recipient's name instead of the sender's.
                if (chatData.fromRoleName == CacheManager.SP.userVo.Rolename)
                {
                    nameStr = "[ff00ff]To " + chatData.toRoleName + ":[-] ";
                }
                else
                {
                    nameStr = "[ff00ff]" + chatData.fromRoleName + ":[-] ";
                }
                break;
            case "2":
                labSystem.SetActive(true);
                nameStr = "[ff8900]" + chatData.fromRoleName + ":[-] ";
                break;
        }
        myLab.text = nameStr + chatData.message;
    }

}
