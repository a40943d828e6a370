/*
 * Adds a click listener to every toggle in the inspector-assigned array during Awake. A click only
 * logs the clicked object's name.
 */
using UnityEngine;

public class PackageBtnsToggle : MonoBehaviour {
    public UIToggle[] toggles;
	// Use this for initialization
	void Awake () {
	    for(int i = 0; i < toggles.Length; i++)
	    {
	        toggles[i].gameObject.AddComponent<UIEventListener>();
	        UIEventListener.Get(toggles[i].gameObject).onClick = OnToggleChange;
	    }
	}
	
	void Start () {
	
	}

	void Update () {
	

	}

    void OnToggleChange(GameObject go)
    {
        Debug.Log(go.name);
    }
}
