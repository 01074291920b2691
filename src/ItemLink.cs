/// <summary>
/// ItemBase subtype whose Kind is always 3. It carries a linked Item, a text and a flag through
/// plain get/set methods with no validation.
/// </summary>
sealed class ItemLink : ItemBase {
    private Item item;
    private string text;
    private bool flag;

    public ItemLink() { }

    public Item GetItem() {
        return item;
    }

    public void SetItem(Item value) {
        item = value;
    }

    public string GetText() {
        return text;
    }

    public void SetText(string value) {
        text = value;
    }

    public bool GetFlag() {
        return flag;
    }

    public void SetFlag(bool value) {
        flag = value;
    }

    public override byte Kind {
        get {
            return 3;
        }
    }
}
