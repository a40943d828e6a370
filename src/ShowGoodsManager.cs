/*
 * Stores the list for the ShowGoodsCs panel and opens it, and opens the notice panel when one is
 * pending. SetShowItems and SetShowItems2 set type to 0 or 1 and fill myItems or myVos
 * respectively.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowGoodsManager
{
  //如果是背包物品内容  0  如果是新手礼包的内容  1
  public int type;
  public List<PageItemCs> myItems;
  public List<HandVo> myVos;

  private static ShowGoodsManager manager = new ShowGoodsManager ();

  public ShowGoodsManager ()
  {
  }

  public static ShowGoodsManager SP {
    get {
      return manager;
    }
  }

  public void SetShowItems (List<PageItemCs> _Items)
  {
    // type changes even when the list is null; in that case the old list stays and no panel opens.
    type = 0;
    if (_Items != null) {
      myItems = _Items;
      GameAppCs.SP.Ui2dManager.ShowUIByName2 (ShowGoodsCs.NAME, true, 7,
        true, null);
    }
  }

  public void SetShowItems2 (List<HandVo> _Items)
  {
    type = 1;
    if (_Items != null) {
      myVos = _Items;
      GameAppCs.SP.Ui2dManager.ShowUIByName2 (ShowGoodsCs.NAME, true, 7,
        true, null);
    }
  }

  public void ShowNoticeUICs ()
  {
    // The flag is cleared only when the notice opens, so a notice held back by the guide opens on
    // a later call.
    if (!GameAppCs.SP.isHaveNotice) {
      return;
    }
    if (GameAppCs.SP.isHaveNotice &&
        !NewbieGuideManager.Instance.isGuide && !TaskManager.SP.NeedGuid) {
      GameAppCs.SP.isHaveNotice = false;
      GameAppCs.SP.Ui2dManager.ShowUIByName2 (NoticeUICs.NAME, true, 7,
        false, null);
    }
  }
}
