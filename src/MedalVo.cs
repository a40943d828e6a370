/// <summary>
/// Holds one medal offer: price, state, duration and start time. Clone reads them from keyed JSON.
/// </summary>
public class MedalVo
{
	public MedalVo()
	{
	}

	public int price
	{
		get;
		set;
	}

	public int state
	{
		get;
		set;
	}

	public int dueSec
	{
		get;
		set;
	}

    public string medal { get; set; }

    public long startsec { get; set; }

	/// <summary>
	/// dueSec is read from the key "dueSec" as an int, while startsec is parsed as a long.
	/// </summary>
	public static MedalVo Clone(LitJson.JsonData jsondata)
    {
        return new MedalVo() { dueSec = int.Parse(jsondata["dueSec"].ToString()), 
            price = int.Parse(jsondata["price"].ToString()),
            state = int.Parse(jsondata["state"].ToString()), 
            medal = jsondata["medal"].ToString(),
            startsec = long.Parse(jsondata["startsec"].ToString()) };
    }
}
