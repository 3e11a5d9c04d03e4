/// <summary>
/// A lucky tree drop as the server sends it: the item's index name and how many.
/// </summary>
public class dropDownItem
{
	public string toolIndexName;
	public int count;
}
