// An entry of ParameterTable: a 32-bit id and its kind code.
internal struct ChannelKey
{
    public readonly int Id;
    public readonly int Kind;

    public ChannelKey(int id, int kind)
    {
        Id = id;
        Kind = kind;
    }
}
