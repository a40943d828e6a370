/*
 * On start, finds the object named "BattleBtn" and registers GoToBattle as its NGUI click handler,
 * whose body is empty.
 */
using UnityEngine;

public class HomeCs : UIBaiscCs
{
    public static string NAME = "HomeCs";
    public UIButton battleBtn;
    void Start()
    {
        battleBtn = GameObject.Find("BattleBtn").GetComponent<UIButton>();
        UIEventListener lis = UIEventListener.Get(battleBtn.gameObject);
        lis.onClick = GoToBattle;
    }

    void GoToBattle(GameObject obj)
    {

    }
}
