/*
 * Base for skills keyed by a string Id. Shot stores a fight command, puts the state at a nonzero
 * value and calls the BeforeShot hook, and the other hooks are left empty for subclasses. Clear
 * drops the targets, effects, config and owner and zeroes the state, which then equals
 * STATE_COMPLETE.
 */
using System.Collections.Generic;

public class BassSkill
{
    public static readonly string PT_HEAD = "0";
    public static readonly string BS_HEAD = "1";
    public static readonly string BD_HEAD = "2";
    public const int STATE_COMPLETE = 0;
    public const int DEF_REPEAT_TIME = 10;
    protected BassEffect eff, effect, BassEffext;

    protected int masterId;
    protected SkillConfig config;
    protected FightCmd fightCmd;
    protected int state;
    protected int step;

    protected List<int> targets = new List<int>();
    protected List<BassEffect> effs = new List<BassEffect>();

    public string Id { get; private set; }

    public BassSkill(string key, FightCmd cmd = null)
    {
        Id = key;
        // Shot is virtual, so a subclass override runs here before that subclass's own constructor
        // body.
        if (cmd != null)
        {
            Shot(cmd);
        }
    }

    public int GetState()
    {
        return state;
    }

    public virtual void Shot(FightCmd cmd)
    {
        fightCmd = cmd;
        state = 2;
        BeforeShot();
    }

    public virtual void Breathe()
    {
        UnityEngine.Debug.Log("vvvvv");
    }

    protected virtual void BeforeShot()
    {

    }

    protected virtual void DoShot()
    {

    }


    protected virtual void AfterShot()
    {

    }

    public virtual void reCall_1(BassEffect eff)
    {

    }

    public virtual void reCall_2(object obj)
    {

    }

    public virtual void Destroy()
    {
        // Clear also nulls Id, and it leaves fightCmd and step as they were.
        Id = null;
        Clear();
    }

    public virtual void Clear()
    {
        effs.Clear();
        targets.Clear();
        config = null;
        masterId = 0;
        state = 0;
        Id = null;
    }
}
