using System;
using System.Collections.Generic;

internal sealed partial class BlockCache
{
    private mu[] slots;
    private Dictionary<int, mu> slotsByKey;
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
            slots = new mu[settings.Scale];
            for (int i = 0; i < settings.Scale; i++)
            {
                slots[i] = new mu();
            }
            slotsByKey = new Dictionary<int, mu>();
            entries = new Dictionary<int, WeakReference>();
            entriesLock = new object();
            entriesLimit = settings.Retries;
            recentEntries = new object[settings.Threads];
            initialized = true;
        }
    }

    public void Store(mu block)
    {
        EnsureInitialized();
        lock (syncRoot)
        {
            mu slot;
            if (slotsByKey.TryGetValue(block.dql, out slot) && slot != null)
            {
                slot.dqn = block.dqn;
                return;
            }
            int oldest = 0;
            DateTime oldestTime = slots[0].dqn;
            for (int i = 1; i < settings.Scale; i++)
            {
                if (slots[i].dqn < oldestTime)
                {
                    oldest = i;
                    oldestTime = slots[i].dqn;
                }
            }
            slot = slots[oldest];
            if (slot.dqk == null)
            {
                slot.dqk = new byte[settings.MaxValue];
            }
            else
            {
                slotsByKey[slot.dql] = null;
            }
            CopyBlock(block, slot);
            slotsByKey[slot.dql] = slot;
            if (slotsByKey.Count > settings.Scale * 2)
            {
                RemoveEmptyKeys();
            }
        }
    }

    private void RemoveEmptyKeys()
    {
        Dictionary<int, mu> map = slotsByKey;
        List<int> emptyKeys = new List<int>();
        foreach (KeyValuePair<int, mu> pair in map)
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

    public bool TryGet(int key, ref mu target)
    {
        if (!initialized)
        {
            return false;
        }
        lock (syncRoot)
        {
            mu found;
            if (slotsByKey.TryGetValue(key, out found) && found != null)
            {
                CopyBlock(found, target);
                return true;
            }
        }
        return false;
    }

    private void CopyBlock(mu source, mu target)
    {
        source.dqn = DateTime.UtcNow;
        target.dql = source.dql;
        target.dqm = source.dqm;
        target.dqn = source.dqn;
        Buffer.BlockCopy(source.dqk, 0, target.dqk, 0, settings.MaxValue);
    }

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
                if (entry.data.Length < count)
                {
                    entry.uo(buffer, offset, count, complete);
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
            uo(buffer, offset, count, complete2);
        }
    }
}
