/*
 * Shows a newbie-guide panel: a guide figure, a dialog bubble and a text label, laid out on the
 * left or right side and slid and faded into place. NewbieGuideDescConfig holds positions, sizes,
 * rotations, the text and the side, and DefaultLeft and DefaultRight return preset layouts. A
 * caller passes a config to the static SetConfig before the GuiderController object is enabled.
 * OnEnable reads that config to pick a side, apply the layout and restart six tweens. Awake caches
 * the side components and anchors both side roots to the 2D camera, and OnDisable hides both
 * sides.
 */
using System;
using UnityEngine;


/// <summary>
/// Plain data holder. The Vector3 values are local positions or Euler angles, and the Vector2 sizes
/// are rounded to int widths and heights by OnEnable.
/// </summary>
public class NewbieGuideDescConfig
{
    public Vector3 DialogPos { get; set; }

    public Vector2 DialogSize { get; set; }

    public Vector3 DialogRotation { get; set; }

    public String DialogContent { get; set; }

    public Vector3 GuiderPos { get; set; }

    public Vector2 GuiderSize { get; set; }

    public Vector3 GuiderRotation { get; set; }

    public Vector3 LabelPos { get; set; }

    public Vector2 LabelSize { get; set; }

    public GuiderController.AnimationType AnimaType { get; set; }

    /// <summary>
    /// Each call returns a new instance, so a caller can fill in DialogContent without changing any
    /// other config.
    /// </summary>
    public static NewbieGuideDescConfig DefaultLeft()
    {
        // GuiderSize is given as a Vector3 here. Unity's implicit conversion to Vector2 drops its
        // z.
        return new NewbieGuideDescConfig
        {
            DialogPos = new Vector3(696.9F, 328.04F, -20),
            DialogRotation = new Vector3(0, -180, 90),
            DialogSize = new Vector2(257-4, 626),

            GuiderPos = new Vector3(209.9F, 256.4F, -20),
            GuiderSize = new Vector3(488, 528, 0),
            GuiderRotation = new Vector3(0, 0, 0),

            LabelPos = new Vector3(500, 422, -20),
            LabelSize = new Vector2(500, 198),

            AnimaType = GuiderController.AnimationType.Left
        };
    }

    /// <summary>
    /// Mirrors the left preset: x positions are negative, the guide figure is turned 180 degrees
    /// about y, and AnimaType is Right, which makes OnEnable use the right-side objects.
    /// </summary>
    public static NewbieGuideDescConfig DefaultRight()
    {
        return new NewbieGuideDescConfig
        {
            DialogPos = new Vector3(-681.8F, 302.9F, -20),
            DialogRotation = new Vector3(0, 0, 90),
            DialogSize = new Vector2(260, 610),

            GuiderPos = new Vector3(-219F, 249, -20),
            GuiderSize = new Vector3(488, 528, 0),
            GuiderRotation = new Vector3(0, 180, 0),

            LabelPos = new Vector3(-1004, 392, -20),
            LabelSize = new Vector2(500, 232),

            AnimaType = GuiderController.AnimationType.Right
        };
    }
}

public class GuiderController : UIBaiscCs
{
    #region Enum 动画方向

    /// <summary>
    /// Selects which side's objects OnEnable shows and which way the tweens slide.
    /// </summary>
    public enum AnimationType
    {
        Left = 1,

        Right = 2
    }

    #endregion

    #region Field 组件实例

    public GameObject Left;

    public GameObject Right;

    public GameObject Guider_left;

    public GameObject Dialog_left;

    public GameObject Label_left;


    public GameObject Guider_right;

    public GameObject Dialog_right;

    public GameObject Label_right;


    private UISprite _guiderSprite_left;

    private UISprite _dialogSprite_left;

    private UILabel _label_left;


    private UISprite _guiderSprite_right;

    private UISprite _dialogSprite_right;

    private UILabel _label_right;


    /// <summary>
    /// Shared by every instance. OnEnable reads it without a null check, so SetConfig must be
    /// called before the object is enabled.
    /// </summary>
    private static NewbieGuideDescConfig _config;

    #endregion

    #region 实例常量

    [HideInInspector]
    public static string NAME = "NewbieGuideDesc";

    #endregion

    /// <summary>
    /// Caches each side's sprite and label components once, so OnEnable can resize them without
    /// repeated GetComponent calls.
    /// </summary>
    void Awake()
    {
        _guiderSprite_left = Guider_left.GetComponent<UISprite>();
        _dialogSprite_left = this.Dialog_left.GetComponent<UISprite>();
        _label_left = Label_left.GetComponent<UILabel>();


        _guiderSprite_right = Guider_right.GetComponent<UISprite>();
        _dialogSprite_right = Dialog_right.GetComponent<UISprite>();
        _label_right = Label_right.GetComponent<UILabel>();

        // CameraFor2D is found by name anywhere in the scene, and both side roots are anchored to
        // it.
        Camera camera2D = GameObject.Find("CameraFor2D").GetComponent<Camera>();
        gameObject.transform.FindChild("Left").GetComponent<UISprite>().SetAnchor(camera2D.gameObject);
        gameObject.transform.FindChild("Right").GetComponent<UISprite>().SetAnchor(camera2D.gameObject);
    }

    #region Behavior 行为

    public static void SetConfig(NewbieGuideDescConfig config)
    {
        _config = config;

    }

    void OnEnable()
    {
        UISprite imageSprite = null;
        UISprite dialogSprite = null;
        UILabel label = null;
        GameObject Guider = null;
        GameObject Dialog = null;
        GameObject Label = null;
        // Horizontal shift of the label from the dialog position: 45 on the left side and -13 on
        // the right.
        int offSet = 0;

        // Any value other than Left takes the right-side branch.
        if (_config.AnimaType == AnimationType.Left)
        {
            imageSprite = _guiderSprite_left;
            dialogSprite = this._dialogSprite_left;
            label = _label_left;

            Guider = Guider_left;
            Dialog = Dialog_left;
            Label = Label_left;


            Left.SetActive(true);

            Right.SetActive(false);

            offSet = 45;
        }
        else
        {
            imageSprite = _guiderSprite_right;
            dialogSprite = _dialogSprite_right;
            label = _label_right;

            Guider = Guider_right;
            Dialog = Dialog_right;
            Label = Label_right;

            Right.SetActive(true);

            Left.SetActive(false);

            offSet = -13;
        }

        #region 基础属性

        imageSprite.transform.localPosition = _config.GuiderPos;
        imageSprite.width = Convert.ToInt32(_config.GuiderSize.x);
        imageSprite.height = Convert.ToInt32(_config.GuiderSize.y);
        imageSprite.transform.localRotation = Quaternion.Euler(_config.GuiderRotation);

        // The label's width and text are set before its size is read below, because the dialog
        // size is derived from the label.
        label.width = Convert.ToInt32(_config.LabelSize.x);
        label.text = _config.DialogContent;

        dialogSprite.transform.localPosition = _config.DialogPos;
        dialogSprite.transform.localRotation = Quaternion.Euler(_config.DialogRotation);
        // The dialog's size follows the label rather than DialogSize: width is label height plus
        // 50, and height is label width plus 90. For example, a label 500 wide and 100 high gives
        // a dialog 150 wide and 590 high.
        dialogSprite.width = label.height+50;
        dialogSprite.height = label.width+90;

        // The label sits at the dialog position, shifted by offSet in x and, in y, by the dialog
        // width minus half the label height minus 30. With the numbers above, that is 150 - 50 -
        // 30 = 70.
        label.transform.localPosition = dialogSprite.transform.localPosition + new Vector3(offSet, dialogSprite.width - label.height / 2 - 30, 0);

        #endregion

        #region 动画控制

        TweenPosition guider_pos = Guider.GetComponent<TweenPosition>();
        TweenAlpha guider_Alpha = Guider.GetComponent<TweenAlpha>();

        TweenPosition dialog_pos = Dialog.GetComponent<TweenPosition>();
        TweenAlpha dialog_Alpha = Dialog.GetComponent<TweenAlpha>();

        TweenPosition label_pos = Label.GetComponent<TweenPosition>();
        TweenAlpha label_Alpha = Label.GetComponent<TweenAlpha>();

        // The tween start points are taken from the positions just set above. On the left side the
        // guide slides in from 20 units left and the dialog and label from 20 units right; the
        // right side mirrors this. Every tween lasts 0.5 seconds and fades alpha from 0 to 1.
        switch (_config.AnimaType)
        {
            case AnimationType.Left:
                guider_pos.from = Guider.transform.localPosition - new Vector3(20, 0, 0);
                guider_pos.to = Guider.transform.localPosition;
                guider_pos.duration = 0.5f;
                guider_Alpha.from = 0;
                guider_Alpha.duration = 0.5f;
                guider_Alpha.to = 1;

                dialog_pos.from = Dialog.transform.localPosition + new Vector3(20, 0, 0);
                dialog_pos.to = Dialog.transform.localPosition;
                dialog_pos.duration = 0.5f;
                dialog_Alpha.from = 0;
                dialog_Alpha.duration = 0.5f;
                dialog_Alpha.to = 1;

                label_pos.from = Label.transform.localPosition + new Vector3(20, 0, 0);
                label_pos.to = Label.transform.localPosition;
                label_pos.duration = 0.5f;
                label_Alpha.from = 0;
                label_Alpha.duration = 0.5f;
                label_Alpha.to = 1;
                break;
            case AnimationType.Right:
                guider_pos.from = Guider.transform.localPosition + new Vector3(20, 0, 0);
                guider_pos.to = Guider.transform.localPosition;
                guider_pos.duration = 0.5f;
                guider_Alpha.from = 0;
                guider_Alpha.duration = 0.5f;
                guider_Alpha.to = 1;

                dialog_pos.from = Dialog.transform.localPosition - new Vector3(20, 0, 0);
                dialog_pos.to = Dialog.transform.localPosition;
                dialog_pos.duration = 0.5f;

                dialog_Alpha.from = 0;
                dialog_Alpha.duration = 0.5f;
                dialog_Alpha.to = 1;

                label_pos.from = Label.transform.localPosition - new Vector3(20, 0, 0);
                label_pos.to = Label.transform.localPosition;
                label_pos.duration = 0.5f;
                label_Alpha.from = 0;
                label_Alpha.duration = 0.5f;
                label_Alpha.to = 1;
                break;
        }

        // ResetToBeginning before PlayForward restarts each tween from its start value on every
        // enable, even if it has played before.
        guider_pos.ResetToBeginning();
        guider_pos.PlayForward();

        guider_Alpha.ResetToBeginning();
        guider_Alpha.PlayForward();

        dialog_pos.ResetToBeginning();
        dialog_pos.PlayForward();

        dialog_Alpha.ResetToBeginning();
        dialog_Alpha.PlayForward();

        label_pos.ResetToBeginning();
        label_pos.PlayForward();

        label_Alpha.ResetToBeginning();
        label_Alpha.PlayForward();

        #endregion
    }

    /// <summary>
    /// Both sides are hidden here, so the next OnEnable starts from a hidden state and turns on
    /// only the chosen side.
    /// </summary>
    void OnDisable()
    {
        Left.SetActive(false);
        Right.SetActive(false);
    }

    #endregion
}
