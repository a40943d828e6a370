/*
 * Builds a list panel at start-up by cloning an item template twenty times into a grid. It also
 * wires a close button whose click calls GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true, 5) and
 * hides the panel registered under BuyBuildCs.NAME.
 */
using UnityEngine;

public class ExtendCs : MonoBehaviour {

    public ExtendItemCs extendItemCs;
    private UIGrid grid;

    public UIButton CloseBtn;

	// Use this for initialization
	void Start () {
        // The click handler is attached only when the button is looked up by name; a button
        // assigned in the Inspector gets no listener here.
        if (CloseBtn == null) {
            CloseBtn = GameObject.Find("CloseBtn").GetComponent<UIButton>();
            UIEventListener l = UIEventListener.Get(CloseBtn.gameObject);
            l.onClick = CloseFunction;
        }
        grid = GameObject.Find("UIGrid").GetComponent<UIGrid>();
        InitItems();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitItems() { 
        for (int i = 0; i < 20; i++) {
            GameObject tempObj = (GameObject)GameObject.Instantiate(extendItemCs.gameObject);
            // Reparenting keeps the world transform, so the local scale is reset to 1 before the
            // grid lays the clones out.
            tempObj.transform.parent = grid.transform;
            tempObj.transform.localScale = new Vector3(1, 1, 1);
        }
        grid.Reposition();
    }

    public void CloseFunction(GameObject obj)
    {
        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true, 5);
        GameAppCs.SP.Ui2dManager.HidenUIByName(BuyBuildCs.NAME);
    }

	public void test(){
		Debug.Log("aaaaaa");
	}
}
