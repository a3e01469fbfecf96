/*
 * Two-level dictionary keyed first by T1 and then by T2, where reading an unknown first key
 * creates an empty inner dictionary instead of throwing.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1,T2,T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public MultiKeyDictionary() { }

    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            // Only this hiding indexer adds the missing entry, and only when called through the
            // derived type; the base Dictionary indexer would throw KeyNotFoundException.
            if (!this.ContainsKey(key))
                this.Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> retVal;
            this.TryGetValue(key, out retVal);
            return retVal;
        }
    }

    /// <summary>
    /// Checks both levels without creating an inner dictionary, so a missing key1 returns false and
    /// leaves the outer dictionary unchanged.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> retVal;
        this.TryGetValue(key1, out retVal);
        if (retVal == null)
        {
            return false;
        }
        else
        {
            return retVal.ContainsKey(key2);
        }
    }
}
