/*
 * Keeps a key-to-value map that holds at most 1000 keys and evicts the oldest keys first. A list
 * records the order in which keys were first added, and the dictionary holds the values. Every
 * public call takes the same lock. Store updates the order list before writing the value, so an
 * eviction never drops the entry that was just stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// GateChargeStore
    /// </summary>
    public sealed class GateChargeStore<TKey, TValue> : IGateChargeStore<TKey, TValue>
    {
        /// <summary>
        /// With 1000 keys held, storing a 1001st new key appends it and the count becomes 1001, so
        /// the first key in the list is dropped together with its value.
        /// </summary>
        private const int capacity = 1000;
        private readonly object sync;
        private readonly List<TKey> keys;
        private readonly Dictionary<TKey, TValue> map;

        public GateChargeStore()
        {
            this.sync = new object();
            this.keys = new List<TKey>();
            this.map = new Dictionary<TKey, TValue>();
        }

        public void Remove(TKey key)
        {
            lock (sync)
            {
                this.RemoveKey(key);
            }
        }

        public void Store(TKey key, TValue value)
        {
            lock (sync)
            {
                // This calls the private list overload, not the public Remove(TKey). Key returns
                // the evicted keys, and returns an empty list when the key is already listed.
                this.Remove(this.Key(key));
                this.Map(key, value);
            }
        }

        /// <summary>
        /// On a miss the ref argument keeps whatever value the caller passed in, and false is
        /// returned.
        /// </summary>
        public bool Retrieve(TKey key, ref TValue value)
        {
            lock (sync)
            {
                if (this.map.ContainsKey(key) == false)
                {
                    return false;
                }

                value = this.map[key];
                return true;
            }
        }

        private void RemoveKey(TKey key)
        {
            // Remove if exists.
            if (this.map.ContainsKey(key) == true)
            {
                this.map.Remove(key);
            }

            // Delete from LRU if exists.
            var i = this.keys.IndexOf(key);

            if (i < 0)
            {
                return;
            }

            this.keys.RemoveAt(i);
        }

        private List<TKey> Key(TKey key)
        {
            var removing = new List<TKey>();

            // Nothing to be done if present.
            if (this.keys.Contains(key) == true)
            {
                return removing;
            }

            // Append key to LRU.
            this.keys.Add(key);

            // Collect keys pending removal.
            while (this.keys.Count > capacity)
            {
                removing.Add(this.keys[0]);
                this.keys.RemoveAt(0);
            }

            return removing;
        }

        private void Remove(List<TKey> removing)
        {
            foreach (var i in removing)
            {
                // Remove if exists.
                if (this.map.ContainsKey(i) == true)
                {
                    this.map.Remove(i);
                }
            }
        }

        private void Map(TKey key, TValue value)
        {
            // Replace if exists.
            if (this.map.ContainsKey(key) == true)
            {
                this.map[key] = value;
            }
            else
            {
                this.map.Add(key, value);
            }
        }
    }
}
