/// <summary>
/// Data holder whose Flags byte backs two checks, bit 0 for HasPrimaryFlag and bit 1 for
/// HasSecondaryFlag; Kind is always 0.
/// </summary>
internal sealed class ItemDescriptor : ItemBase
{
    public byte Flags { get; set; }

    public bool HasPrimaryFlag
    {
        get { return (Flags & 1) != 0; }
    }

    public bool HasSecondaryFlag
    {
        get { return (Flags & 2) != 0; }
    }

    public Item PrimaryItem { get; set; }

    public string Label { get; set; }

    public Item[] Items { get; set; }

    public Item[] SecondaryItems { get; set; }

    public Item Extra { get; set; }

    public override byte Kind
    {
        get { return 0; }
    }
}
