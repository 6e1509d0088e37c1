using System.Collections.Generic;

/// <summary>
/// Maps an outer key to an inner dictionary, giving lookups with two keys.
/// </summary>
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{   
    /* Ensures that the internal Dictionary is instantiated, before you add elements to it */
    public new Dictionary<T2, T3> this[T1 key]
    {
        // Reading a missing outer key creates and stores an empty inner dictionary, so a plain
        // read can grow the dictionary.
        get
        {
            if (!base.ContainsKey(key))
                base.Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> t;
            base.TryGetValue(key, out t);
            return t;
        }
    }

    /* Checks if a combination of nested keys exists */
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> temp;
        // TryGetValue leaves temp null when the outer key is absent.
        base.TryGetValue(key1, out temp);

        // Unlike the indexer, this check never adds an entry.
        if (temp == null)
            return false;

        return temp.ContainsKey(key2);
    }
}
