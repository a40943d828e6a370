/// <summary>
/// Holds one mail message: sender code, title, text, read flag, id and time.
/// </summary>
public class MailVo
{
	public MailVo()
	{
	}

	public string friendcode
	{
		get;
		set;
	}

	public string title
	{
		get;
		set;
	}

	public string text
	{
		get;
		set;
	}

    public string readable { get; set; }

    public long mailid { get; set; }

	public string time
	{
		get;
		set;
	}

	/// <summary>
	/// time is read from the key "date", readable stays a string, and mailid is parsed as a long.
	/// </summary>
	public static MailVo Clone(LitJson.JsonData jsonData)
	{
		return new MailVo() { friendcode = jsonData["friendcode"].ToString(),
			title = jsonData["title"].ToString(), text = jsonData["text"].ToString(), 
			time = jsonData["date"].ToString(),
			readable = jsonData["readable"].ToString(),
			mailid = long.Parse(jsonData["mailid"].ToString())};
	}
}
