/*
 * Keeps one static, process-wide table that maps integer event ids to multicast callbacks, so
 * Register, Deregister and DispatchEvent all share a single registry across every caller.
 */
using System;
using System.Collections.Generic;

namespace LightCore
{
    public class EventPool
    {
        static private Dictionary<int, Action<Object>> pool = new Dictionary<int, Action<Object>>();

        private static Action<Object> ao;
        public static void DispatchEvent(Int32 name, object data)
        {
            if (pool.ContainsKey(name))
            {
                // All callbacks registered for the id run in the order they were added.
                pool[name](data);
            }
        }

        public static void Register(Int32 name, Action<Object> callback)
        {
            if (!pool.ContainsKey(name))
            {
                // Seeding a no-op handler lets += combine onto a non-null delegate, and keeps the
                // entry callable after every real callback has been removed.
                pool[name] = (o) => { };
            }

            pool[name] += callback;
        }

        public static void Deregister(Int32 name, Action<Object> callback)
        {
            if (pool.ContainsKey(name))
            {
                pool[name] -= callback;
            }
        }

        public static void Deregister(Int32 name)
        {
            pool.Remove(name);
        }

        public static void DeregisterAll()
        {
            pool.Clear();
        }
    }
}
