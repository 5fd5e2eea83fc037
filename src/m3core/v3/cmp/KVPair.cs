/*
 * Holds two keys and a value.
 */
using System;

namespace m3core.v3.cmp {
public class KVPair<K, V> where K : struct, IComparable {
    public K key1;
    public K key2;
    public V value;

    /// <summary>
    /// Only key1 is compared.
    /// </summary>
    public bool isKeyValid(K key) {
        if (this.key1.Equals(key)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keys match in either order, so stored keys 1 and 2 accept both (1, 2) and (2, 1).
    /// </summary>
    public bool isKeysValid(K key1, K key2) {
        if (this.key1.Equals(key1) && this.key2.Equals(key2) ||
            this.key1.Equals(key2) && this.key2.Equals(key1)) {
            return true;
        }

        return false;
    }
}
}
