/// <summary>
/// Holds a channel's label, name and index as plain mutable state; the label and index go through
/// get/set methods, the name through a property, and no value is checked.
/// </summary>
public sealed class ChannelInfo
{
    private string label;
    private string name;
    private int index;

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }
}
