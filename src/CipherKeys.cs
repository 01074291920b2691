// The four key words CipherModeHelper mixes into each 16-byte block (Key0 alone into shorter pieces).
internal sealed class CipherKeys
{
    public uint Key0;
    public uint Key1;
    public uint Key2;
    public uint Key3;
}
