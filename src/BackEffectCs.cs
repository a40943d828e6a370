/*
 * Plays the hit reaction of one battle figure. InitEffectCs stores the command, position, a time
 * value and a rate, then reacts at once by shaking the figure and flashing its first child sprite
 * red. For continuous-effect commands it also shakes the battle camera and triggers a side hit
 * overlay on FightManager's BattleCs. Move tweens the figure to Pos, and FlyOver sends it back to
 * srcPos once when start is set.
 */
using UnityEngine;
using System.Linq;

public class BackEffectCs : MonoBehaviour
{
    public BackEffectCs()
    {
    }

    public Vector3 Pos { get; protected set; }
    public float Tm { get; protected set; }
    /// <summary>
    /// Return point for FlyOver; it is used only when start is true as a Move tween completes.
    /// </summary>
    public Vector3 srcPos { get; set; }
    public bool start { get; set; }

    private FightCmd _cmd;
    /// <summary>
    /// Duration in seconds shared by Shake and both move tweens; 0.3 unless a caller passes another
    /// value.
    /// </summary>
    public float Rate { get; protected set; }


    private void Start()
    {
        start = false;
    }

    public void InitEffectCs(Vector3 pos, float tm, FightCmd cmd, float rate = 0.3f)
    {
        this._cmd = cmd;
        this.Pos = pos;
        this.Tm = tm;

        this.Rate = rate;
        DealWithBeHitted();
    }


    public void Move(float rate = 0.3f)
    {
        this.Rate = rate;
        iTween.MoveTo(gameObject, iTween.Hash("position", this.Pos, "time", this.Rate,
            "oncomplete", "FlyOver", "easetype", iTween.EaseType.easeInSine));
    }

    private void Shake()
    {
        iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0.2f), "time", this.Rate, "easetype", iTween.EaseType.easeInOutSine));
    }
    private void DealWithBeHitted()
    {
        if (_cmd != null)
        {
            // Takes the first SpriteRenderer in this object or its children; the red ColorFrom is
            // applied to that sprite's object.
            SpriteRenderer spriteRenderer = transform.GetComponentsInChildren<SpriteRenderer>().FirstOrDefault();
            GameObject tt = spriteRenderer.gameObject;
            if (_cmd.Active == 1)//此技能为持续效果
            {
                
                this.Shake();//抖动
                iTween.ColorFrom(tt, iTween.Hash("color", Color.red, "time", 1.0f, "easetype", iTween.EaseType.easeInOutSine));//颜色

                // MasterId picks the side: zero or above drives overlay 2, negative drives overlay
                // 1. BattleCs hides the overlay at 0.5 s, so the second call at 0.6 s shows it
                // again and it flashes twice.
                if (_cmd.MasterId >= 0)
                {
                    FightManager.SP.battleCs.ShakeBg(2);
                    ShowRedLineRight();
                    Invoke("ShowRedLineRight", 0.6f);
                }
                else
                {
                    FightManager.SP.battleCs.ShakeBg(1);
                    ShowRedLineLeft();
                    Invoke("ShowRedLineLeft", 0.6f);
                }
            }
            else if (_cmd.Active == 0)//此技能为弹道
            {
                // Reacts only when the first target entry, read as an int array, has 1 at index 2;
                // a null or empty target list gives no reaction.
                if (_cmd.Targets != null && _cmd.Targets.Count > 0 && (((int[])_cmd.Targets[0])[2].ToString() == "1"))
                {
                    this.Shake();
                    iTween.ColorFrom(tt, iTween.Hash("color", Color.red, "time", 1.0f, "easetype", iTween.EaseType.easeInOutSine));
                }
            }
        }
    }
    private void ShowRedLineLeft()
    {

        FightManager.SP.battleCs.ShowHitEffect(1);
    }

    private void ShowRedLineRight()
    {
   
        FightManager.SP.battleCs.ShowHitEffect(2);
    }

    private void FlyOver()
    {
        // start is cleared after queuing the return tween, so when that tween completes and calls
        // FlyOver again nothing more happens.
        if (start)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", this.srcPos, "time", this.Rate,
            "oncomplete", "FlyOver", "easetype", iTween.EaseType.easeInSine));
            start = false;
        }
    }
}
