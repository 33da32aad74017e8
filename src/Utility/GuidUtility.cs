/*
 * Finds an item by its Guid key in a sequence, returning null when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moonlit.Data;

namespace Sysato.Utility
{
    public static class GuidUtility
    {
        public static T Get<T>(this IEnumerable<T> items, Guid id)
        where T : class, IKeyObject<Guid>
        {
            return items.FirstOrDefault(x => x.Id == id);
        }

        public static T Get<T>(this IEnumerable<T> items, Guid? id)
                    where T : class, IKeyObject<Guid>
        {
            // A null id returns null without scanning. Otherwise the scan is linear and the first
            // match wins.
            if (!id.HasValue)
            {
                return null;
            }

            return items.FirstOrDefault(x => x.Id == id);
        }
    }
}
