/*
 * Shows a highlight object while the default button is held down, and styles that button's child
 * "Label". Awake caches the button's BoxCollider and label transform, and both OnEnable and Update
 * depend on them. OnEnable gives the label a dark-green shadow. Update then colours the label grey
 * whenever the collider is missing or disabled, and white otherwise.
 */
using UnityEngine;

public class FriendBtnShowHighLight : MonoBehaviour {

    public GameObject btnDef;
    //pressed游戏物体
    public GameObject btnHighLight;

    BoxCollider boxCollider;
    private Transform labelTransform;

    void Awake()
    {
        #region 获取btnDef的Label / BoxCollider
        boxCollider = btnDef.GetComponent<BoxCollider>();
        // If no child is named "Label", this stays null and both label-styling methods do nothing.
        labelTransform = btnDef.transform.FindChild("Label");
        #endregion
    }

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(btnDef).onPress = ShowHighLight;	
	}
	

	private void ShowHighLight(GameObject btn , bool _press)
    {
        if (_press)
        {
            btnHighLight.SetActive(true);
        }
        else
            btnHighLight.SetActive(false);
    }

    void OnEnable()
    {
        if (labelTransform != null)
        {
            UILabel label = labelTransform.gameObject.GetComponent<UILabel>();
            label.effectStyle = UILabel.Effect.Shadow;
            label.effectDistance = new Vector2(3, 2.5f);
            label.effectColor = new Color32(8, 58, 0, 255);
        }
    }

	// Update is called once per frame
	void Update () 
    {
        ChanegLabelStyle();
	}

    /// <summary>
    /// 当不可用的时候 White 正常绿色
    /// </summary>
    private void ChanegLabelStyle()
    {
        if (labelTransform != null)
        {
            UILabel label = labelTransform.gameObject.GetComponent<UILabel>();
            // The colour follows the collider each frame, so any code that disables the collider
            // also greys the label without calling this class.
            if (boxCollider == null || (!boxCollider.enabled))
            {
                label.color = new Color32(190, 190, 190, 255);

            }
            else
            {
                label.color = Color.white;
            }
        }
    }
}
