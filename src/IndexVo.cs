/// <summary>
/// Pairs two ints that Equals compares field by field. The hash uses index alone, so equal pairs
/// hash alike, and pairs that differ only in listIndex share a hash.
/// </summary>
public class IndexVo
{
    public int index { get; set; }
    public int listIndex { get; set; }

    public override bool Equals(object obj)
    {
        if (obj == null || !(obj is IndexVo))
        {
            return false;
        }
        if (this.index == (obj as IndexVo).index && this.listIndex == (obj as IndexVo).listIndex)
        {
            return true;
        }
        return false;
    }
    public override int GetHashCode()
    {
        return index;
    }

}
