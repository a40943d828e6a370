/// <summary>
/// Holds one login server entry. Clone reads code, name, url and default_server from JSON and keeps
/// all four, including default_server, as strings.
/// </summary>
public class LoginServerVo
{
	public LoginServerVo()
	{
	}

	public string code { get; set; }

	public string name { get; set; }

	public string url { get; set; }

	public string default_server { get; set; }

	public static LoginServerVo Clone(LitJson.JsonData jsonData)
    {
        return new LoginServerVo() { code = jsonData["code"].ToString(),name= jsonData["name"].ToString(),url= jsonData["url"].ToString(),default_server= jsonData["default_server"].ToString()};
    }

}
