/// <summary>
/// One saved inventory slot: the prefab name under Resources/Prefabs/Items and the stack count.
/// The slot is the entry's position in Profile.InventoryList.
/// </summary>
public class ProfileInventoryItem
{
    public string itemName;
    public int count;
}
