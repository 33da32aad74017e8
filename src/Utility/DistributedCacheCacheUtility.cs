/*
 * Caches entity display names in a distributed cache under keys built from the type's full name
 * and the id. The generic and Type-taking overloads build the same key, so either one reads what
 * the other wrote.
 */
using Microsoft.Extensions.Caching.Distributed;
using System;
using System.Collections.Generic;
using System.Text;

namespace Sysato.Utility
{
    public static class DistributedCacheCacheUtility
    {
        static string MakeNameKeyCacheName(Type type, object id)
        {
            // Example: type Shop.Customer and id 5 give Shop.Customer:name:5. The id is formatted
            // by interpolation, so a null id leaves an empty segment.
            return $"{type.FullName}:name:{id}";
        }
        public static string GetName<T>(this IDistributedCache cache, object id)
        {
            return cache.GetString(MakeNameKeyCacheName(typeof(T), id));
        }

        public static string GetName(this IDistributedCache cache, Type type, object id)
        {
            return cache.GetString(MakeNameKeyCacheName(type, id));
        }

        public static void SetName<T>(this IDistributedCache cache, object id, string name)
        {
            // No entry options are passed, so entries carry no expiration and stay until cleared
            // or evicted by the cache itself.
            cache.SetString(MakeNameKeyCacheName(typeof(T), id), name);
        }
        public static void SetName(this IDistributedCache cache, Type entityType, object id, string name)
        {
            cache.SetString(MakeNameKeyCacheName(entityType, id), name);
        }

        public static void ClearName<T>(this IDistributedCache cache, object id)
        {
            cache.Remove(MakeNameKeyCacheName(typeof(T), id));
        }
    }
}
