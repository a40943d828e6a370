/// <summary>
/// Holds one server area's id, name, url and status. Clone reads the first three from JSON.
/// </summary>
public class ServerAreaVo
{
	public ServerAreaVo()
	{
	}

	public string id { get; set; }

	public string name { get; set; }

	public string url { get; set; }

	public string status { get; set; }

	public static ServerAreaVo Clone(LitJson.JsonData jsonData)
	{
		// url becomes "no url" when the key is missing or its value is null. status is never set
		// here.
		return new ServerAreaVo () { id = jsonData ["id"].ToString (), name = jsonData ["areaName"].ToString () ,url = !((System.Collections.IDictionary)jsonData).Contains ("url") || jsonData ["url"] == null ? "no url" : jsonData ["url"].ToString () };
	}
}
