/*
 * UIScrollView subclass that only adds two inspector slots for MailItems cells.
 */
using UnityEngine;

public class UIDraggablePanelMailExt : UIScrollView {

	public MailItems item0;
	public MailItems item1;
}
