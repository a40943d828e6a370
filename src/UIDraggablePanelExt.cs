/*
 * UIScrollView subclass that only adds three inspector slots for StorageItem cells.
 */
using UnityEngine;

public class UIDraggablePanelExt : UIScrollView 
{
	public StorageItem item0;
	public StorageItem item1;
	public StorageItem item2;
}
