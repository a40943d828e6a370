/// <summary>
/// Holds a charge entry's name, description, price, ID and diamond amount, all stored as strings.
/// </summary>
public class ChargeVo
{
    public ChargeVo()
    {
    }

    public string Name { get; set; }

    public string Desc { get; set; }

    public string Price { get; set; }

    public string ID { get; set; }

    public string Diamond { get; set; }
}
