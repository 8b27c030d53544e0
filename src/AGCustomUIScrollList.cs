/// <summary>
/// A scroll list of pooled rows of which only the first fixedNumOfItems are in use.
/// </summary>
public class AGCustomUIScrollList : UIScrollList {

    int fixedNumOfItems;

    public void setFixedNumOfItems(int n)
    {
        fixedNumOfItems = n;
    }

    /// <summary>
    /// Shows the rows in use and lays them out; the others are left as they are.
    /// </summary>
    public override void PositionItems()
    {
        for (int i = 0; i < fixedNumOfItems && i < Count; i++)
        {
            GetItem(i).gameObject.SetActiveRecursively(true);
        }
        base.PositionItems();
    }
}
