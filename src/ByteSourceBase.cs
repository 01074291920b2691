// The parameters a cipher is set up with (a key, or KeyParameters: an IV with the key's parameters).
internal interface ByteSourceBase
{
}
