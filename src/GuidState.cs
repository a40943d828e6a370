/// <summary>
/// TaskManager.Guidstate 的取值：None 表示没有待开始的等级引导（其余取值为触发等级 5、7、10、14、20）
/// </summary>
public enum GuidState
{
    None = 0
}
