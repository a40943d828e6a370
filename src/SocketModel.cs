using System;
/// <summary>
/// Socket model.发给服务器数据实体
/// </summary>
public class SocketModel
{
	/// <summary>
	/// LitJson serializes data by its runtime type, so any model object can be sent in it.
	/// </summary>
	public SocketModel(){}

    /// <summary>
    /// 指令
    /// </summary>
    /// <value>The cmd.</value>
    public string cmd { get; set; }

    /// <summary>
    /// 数据
    /// </summary>
    /// <value>The data.</value>
    public Object data { get; set; }
}
