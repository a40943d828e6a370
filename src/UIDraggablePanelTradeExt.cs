/*
 * UIScrollView subclass that only adds three inspector slots for TradeItems cells.
 */
using UnityEngine;

public class UIDraggablePanelTradeExt : UIScrollView 
{
	public TradeItems item0;
	public TradeItems item1;
	public TradeItems item2;
}
