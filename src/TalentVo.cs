/// <summary>
/// Holds a talent's name and number as strings. Equals compares two talents by those two values.
/// </summary>
public class TalentVo
{
	public TalentVo()
	{
	}

	public string num
	{
		get;
		set;
	}

	public string talentname
	{
		get;
		set;
	}

	public static TalentVo Clone(LitJson.JsonData jsonData)
	{
		return new TalentVo () { num = jsonData ["num"].ToString (), talentname = jsonData ["talentname"].ToString () };
	}

	/// <summary>
	/// Two talents are equal when both their talentname and their num strings match.
	/// </summary>
	public override bool Equals (object obj)
	{
		if (obj == null) {
			return false;	
		}
		if (this.talentname == (obj as TalentVo).talentname && this.num == (obj as TalentVo).num) {
			return true;
		}
		return false;
	}
}
