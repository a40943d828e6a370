/*
 * Holds another player's profile as filled by ChatManager.GetRoleMessage, each field from the
 * reply key of matching name.
 */
using System.Collections.Generic;

public class ChatRoleInfo
{
	public string rolename;

	public string ucode;

	public int level;

	public int fighting;

	public List<string> medal = new List<string>();

	public int ranking;

	public int position;

	public int route;

	public int isfriend;

	public int Roletype;

	public long lastOccupySecs;

	public long remainOccupySecs;

	public long lostMoney;

	public int occupyLevel;

	public int isrobbed;
}
