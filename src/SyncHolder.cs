/// <summary>
/// Exposes one shared read-only object for lock statements to synchronise on.
/// </summary>
internal static class SyncHolder
{
    public static readonly object SyncLock = new object();
}
