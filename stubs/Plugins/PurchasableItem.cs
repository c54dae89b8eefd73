// Stand-in for the Unibill billing SDK's PurchasableItem (a store product).
public class PurchasableItem
{
	private string id;
	private string itemName;

	public PurchasableItem(string id, string name)
	{
		this.id = id;
		itemName = name;
	}

	public string Id
	{
		get { return id; }
	}

	public string name
	{
		get { return itemName; }
	}
}
