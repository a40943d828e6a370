/*
 * UIScrollView subclass that only adds three inspector slots for FriendItems cells.
 */
using UnityEngine;

public class UIDraggablePanelFriendExt : UIScrollView 
{
	public FriendItems item0;
	public FriendItems item1;
	public FriendItems item2;
}
