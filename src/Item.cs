/// <summary>
/// Mutable record of a byte code, an int length and an ItemBase content, reached only through
/// get/set method pairs that store values without checks.
/// </summary>
sealed class Item {
    private byte code;
    private int length;
    private ItemBase content;

    public Item() { }

    public byte GetCode() {
        return code;
    }

    public void SetCode(byte value) {
        code = value;
    }

    public int GetLength() {
        return length;
    }

    public void SetLength(int value) {
        length = value;
    }

    public ItemBase GetContent() {
        return content;
    }

    public void SetContent(ItemBase value) {
        content = value;
    }
}
