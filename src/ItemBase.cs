// Base of the descriptors an Item holds; Kind tells them apart (ItemDescriptor 0, ItemLink 3).
internal abstract class ItemBase
{
    public abstract byte Kind { get; }
}
