using System.Collections.Generic;

/// <summary>
/// Saved state of one hidden-object scene: its id (HOBase.GamePointName) and the names of the
/// items found there so far.
/// </summary>
public class Hog
{
    public string hogId;
    public List<string> itemsId = new List<string>();

    /// <summary>
    /// For the XML serializer.
    /// </summary>
    public Hog()
    {
    }

    public Hog(string hogId, List<string> itemsId)
    {
        this.hogId = hogId;
        this.itemsId = itemsId;
    }

    public void AddToHog(string item)
    {
        itemsId.Add(item);
    }
}
