/*
 * Keeps two independent caches behind one lazily built state. Fixed-size blocks live in
 * settings.Scale reusable slots, found through slotsByKey and replaced least-recently-used first
 * under syncRoot. Variable-length byte entries live in a map of weak references under entriesLock,
 * and a small ring of strong references keeps the most recently touched entries from being
 * collected. Store and Put build the state on their first call; TryGet and TryTake only report a
 * miss until then and never initialize anything.
 */
using System;
using System.Collections.Generic;

internal sealed partial class BlockCache
{
    private CacheBlock[] slots;
    private Dictionary<int, CacheBlock> slotsByKey;
    private volatile bool initialized;
    private SamplingSettings settings;
    private Dictionary<int, WeakReference> entries;
    private object entriesLock;
    private int entriesLimit;
    private object[] recentEntries;
    private int nextRecent;
    private readonly object syncRoot = new object();

    public BlockCache(SamplingSettings settings2)
    {
        settings = settings2;
    }

    /// <summary>
    /// Double-checked locking: the volatile flag lets later calls skip the lock, and it is set last
    /// so no thread sees a half-built state.
    /// </summary>
    private void EnsureInitialized()
    {
        if (initialized)
        {
            return;
        }
        lock (syncRoot)
        {
            if (initialized)
            {
                return;
            }
            slots = new CacheBlock[settings.Scale];
            for (int i = 0; i < settings.Scale; i++)
            {
                slots[i] = new CacheBlock();
            }
            slotsByKey = new Dictionary<int, CacheBlock>();
            entries = new Dictionary<int, WeakReference>();
            entriesLock = new object();
            entriesLimit = settings.Retries;
            recentEntries = new object[settings.Threads];
            initialized = true;
        }
    }

    public void Store(CacheBlock block)
    {
        EnsureInitialized();
        lock (syncRoot)
        {
            CacheBlock slot;
            // A hit only refreshes LastUsed; the cached data is left as it is.
            if (slotsByKey.TryGetValue(block.Key, out slot) && slot != null)
            {
                slot.LastUsed = block.LastUsed;
                return;
            }
            // Linear scan for the smallest LastUsed; on a tie the lowest index wins.
            int oldest = 0;
            DateTime oldestTime = slots[0].LastUsed;
            for (int i = 1; i < settings.Scale; i++)
            {
                if (slots[i].LastUsed < oldestTime)
                {
                    oldest = i;
                    oldestTime = slots[i].LastUsed;
                }
            }
            slot = slots[oldest];
            // A slot gets its MaxValue-byte buffer on first use and keeps it. A slot already in
            // use has its old key mapped to null before CopyBlock overwrites Key; otherwise the
            // old key would still lead to this slot and return the new data.
            if (slot.Data == null)
            {
                slot.Data = new byte[settings.MaxValue];
            }
            else
            {
                slotsByKey[slot.Key] = null;
            }
            CopyBlock(block, slot);
            slotsByKey[slot.Key] = slot;
            // Evicted keys stay in the map as null values until it grows past twice the slot
            // count, then they are purged.
            if (slotsByKey.Count > settings.Scale * 2)
            {
                RemoveEmptyKeys();
            }
        }
    }

    private void RemoveEmptyKeys()
    {
        Dictionary<int, CacheBlock> map = slotsByKey;
        // Keys are gathered first because a Dictionary cannot be changed while it is being
        // enumerated.
        List<int> emptyKeys = new List<int>();
        foreach (KeyValuePair<int, CacheBlock> pair in map)
        {
            if (pair.Value == null)
            {
                emptyKeys.Add(pair.Key);
            }
        }
        foreach (int key in emptyKeys)
        {
            map.Remove(key);
        }
    }

    public bool TryGet(int key, ref CacheBlock target)
    {
        if (!initialized)
        {
            return false;
        }
        lock (syncRoot)
        {
            CacheBlock found;
            if (slotsByKey.TryGetValue(key, out found) && found != null)
            {
                // The copy also stamps the found slot's LastUsed with the current time, so lookups
                // keep a slot from being evicted.
                CopyBlock(found, target);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Copies exactly settings.MaxValue bytes, so both Data buffers need at least that length.
    /// </summary>
    private void CopyBlock(CacheBlock source, CacheBlock target)
    {
        source.LastUsed = DateTime.UtcNow;
        target.Key = source.Key;
        target.Value = source.Value;
        target.LastUsed = source.LastUsed;
        Buffer.BlockCopy(source.Data, 0, target.Data, 0, settings.MaxValue);
    }

    /// <summary>
    /// Holds a strong reference in a ring of settings.Threads slots; an entry already present is
    /// not added twice. With three slots, touching A, B, C, D leaves D, B, C.
    /// </summary>
    private void Touch(object entry)
    {
        for (int i = 0; i < recentEntries.Length; i++)
        {
            if (recentEntries[i] == entry)
            {
                return;
            }
        }
        recentEntries[nextRecent] = entry;
        nextRecent++;
        if (nextRecent == recentEntries.Length)
        {
            nextRecent = 0;
        }
    }

    /// <summary>
    /// Runs only when a new key is added. Once the count reaches the limit, dead references are
    /// dropped and the limit becomes twice the survivors, at least 10: 3 alive gives 10, 7 alive
    /// gives 14.
    /// </summary>
    private void PruneEntries()
    {
        if (entries.Count >= entriesLimit)
        {
            Dictionary<int, WeakReference> alive = new Dictionary<int, WeakReference>();
            foreach (KeyValuePair<int, WeakReference> pair in entries)
            {
                if (pair.Value.IsAlive)
                {
                    alive.Add(pair.Key, pair.Value);
                }
            }
            entries = alive;
            entriesLimit = Math.Max(alive.Count * 2, 10);
        }
    }

    public void Put(int key, byte[] buffer, int offset, int count, bool complete)
    {
        EnsureInitialized();
        lock (entriesLock)
        {
            WeakReference reference;
            CacheEntry entry = null;
            if (entries.TryGetValue(key, out reference))
            {
                entry = reference.Target as CacheEntry;
            }
            if (entry != null)
            {
                // An existing entry's data only grows; an equal or smaller count leaves it
                // unchanged.
                if (entry.data.Length < count)
                {
                    entry.SetData(buffer, offset, count, complete);
                }
            }
            else
            {
                PruneEntries();
                entry = new CacheEntry(buffer, offset, count, complete);
                entries[key] = new WeakReference(entry);
            }
            Touch(entry);
        }
    }

    public bool TryTake(int key, byte[] buffer, int offset, int count, out int copied)
    {
        copied = 0;
        if (!initialized)
        {
            return false;
        }
        lock (entriesLock)
        {
            WeakReference reference;
            if (!entries.TryGetValue(key, out reference))
            {
                return false;
            }
            CacheEntry entry = reference.Target as CacheEntry;
            if (entry == null)
            {
                return false;
            }
            int length = entry.data.Length;
            // With 100 stored bytes, a request for 60 copies 60; a request for 150 copies 100 if
            // the entry is complete and misses if not. The entry stays in the map after a take.
            copied = count;
            if (length < count)
            {
                if (!entry.complete)
                {
                    return false;
                }
                copied = length;
            }
            Buffer.BlockCopy(entry.data, 0, buffer, offset, copied);
            Touch(entry);
            return true;
        }
    }

    private sealed partial class CacheEntry
    {
        public byte[] data;
        public bool complete;

        public CacheEntry()
        {
        }

        public CacheEntry(byte[] buffer, int offset, int count, bool complete2)
        {
            SetData(buffer, offset, count, complete2);
        }
    }
}
