/// <summary>
/// Data holder for one dragon: ids, code, strategy, life starting at 10 with max 0, and battleOrder
/// starting at -1.
/// </summary>
public class SurviveDragVo
{
  public string surviveBattleId {
    get;
    set;
  }
  public int battledragonid {
    get;
    set;
  }
  public int battledragoncode {
    get;
    set;
  }
  public int maxDragonLife = 0;
  public int dragonLife = 10;
  public int strategy {
    get;
    set;
  }
  public int battleOrder = -1;
}
