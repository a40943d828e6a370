using System;
using UnityEngine;

/// <summary>
/// Net login.
/// </summary>
public class NetLogin
{
    /// <summary>
    /// Defaults to empty strings, so unset fields serialize as "" rather than null.
    /// </summary>
    public string token = string.Empty;
    public string areaId = string.Empty;
    public string language = string.Empty;
}

/// <summary>
/// Chat model.
/// </summary>
public class ChatModel : IComparable
{
	public ChatModel(){}

    /// <summary>
    /// Gets or sets the fromucode.
    /// </summary>
    /// <value>The from ucode.</value>
    public string fromUcode { get; set; }

    /// <summary>
    /// Gets or sets the role name.
    /// </summary>
    /// <value>The role name from.</value>
    public string fromRoleName { get; set; }

    /// <summary>
    /// Gets or sets the toucode.
    /// </summary>
    /// <value>The toucode.</value>
    public string toUcode { get; set; }

    /// <summary>
    /// Gets or sets the tousername.
    /// </summary>
    /// <value>The name of the role to.</value>
    public string toRoleName { get; set; }

    /// <summary>
    /// Gets or sets the times.
    /// </summary>
    /// <value>The time.</value>
    public string time { get; set; }

    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    /// <value>The message.</value>
    public string message { get; set; }
    /// <summary>
    /// Gets or sets the type of the data.数据类别
    /// </summary>
    /// <value>The type of the data.</value>
    public string dataType { get; set; }

    /// <summary>
    /// 是否已读
    /// </summary>
    /// <value><c>true</c> if is readed; otherwise, <c>false</c>.</value>
    public bool isReaded { get; set; }

    /// <summary>
    /// CompareTo
    /// </summary>
    /// <returns>The to.</returns>
    /// <param name="obj">Object.</param>
    public int CompareTo(object obj)
    {
        // time holds an integer as text and is compared numerically, sorting ascending. "1500"
        // sorts after "200", unlike in a string comparison.
        try
        {
            ChatModel other = (ChatModel)obj;
			long sendtime = long.Parse(this.time);
			long othertime = long.Parse(other.time);
			if(sendtime == othertime)
				return 0;
			else
				return sendtime>othertime? 1:-1;
		} catch (Exception ex)
        {
            // A null or non-ChatModel argument, or a time that fails to parse, is logged and
            // treated as equal instead of throwing. One bad entry therefore never aborts a sort.
            Debug.Log("聊天比较时间错误：" + ex.Message);
            return 0;
        }
    }
}

/// <summary>
/// System message model.系统消息中心的消息实体
/// </summary>
public class SystemMessageModel : IComparable
{
    public SystemMessageModel() { }
    /// <summary>
    /// 开始时间
    /// </summary>
    /// <value>The begin date.</value>
    public long beginDate { get; set; }
    /// <summary>
    /// 内容
    /// </summary>
    public string content { get; set; }
    /// <summary>
    /// 消息类别
    /// </summary>
    /// <value>The type of the content.</value>
    public string contentType { get; set; }
    /// <summary>
    /// 结束时间
    /// </summary>
    /// <value>The end date.</value>
    public long endDate { get; set; }
    /// <summary>
    /// 发送时间
    /// </summary>
    /// <value>The send date.</value>
    public long sendDate { get; set; }
    /// <summary>
    /// 每条消息滚动时长
    /// </summary>
    /// <value>The turn time.</value>
    public float turnTime { get; set; }
    /// <summary>
    /// 创建时间
    /// </summary>
    /// <value>The creat date.</value>
    public long time { get; set; }


    public int CompareTo(object obj)
    {
        try
        {
            // Orders by sendDate ascending; equal dates compare as 0.
            SystemMessageModel other = (SystemMessageModel)obj;

            if (this.sendDate == other.sendDate)
                return 0;
            else
                return sendDate > other.sendDate ? 1 : -1;
        }
        catch (Exception ex)
        {
            // A null or wrong-type argument is logged and treated as equal.
            Debug.Log("系统消息比较时间错误：" + ex.Message);
            return 0;
        }
    }



}

public class CheckUserModel 
{
    public CheckUserModel()
	{
	}
	/// <summary>
	/// The property name is the JSON key sent in chat.checkUser.
	/// </summary>
	public string userIds
    {
        get;
        set;
    }

}
