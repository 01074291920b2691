// The four key words CipherModeHelper mixes into each 16-byte block (awa alone into shorter pieces).
internal sealed class CipherKeys
{
    public uint awa;
    public uint awb;
    public uint awc;
    public uint awd;
}
