/*
 * Produces sequential codes from a Redis counter. Generate first seeds the counter from LoadSeed
 * when the key is absent, then reserves a block with one IncrBy and formats each number in it.
 * Subclasses supply the seed and the text format, and the key comes from the concrete type name.
 */
using Moonlit.RedisClient;
using StackExchange.Redis;
using System;
using System.Collections.Generic;

namespace Sysato
{
    public abstract class CodeGenerator
    {
        private readonly IRedisClient _redisClient;

        protected abstract long LoadSeed();

        protected abstract string DoFormat(long value);

        protected virtual IEnumerable<string> Generate(long count)
        {
            // Generate is an iterator, so neither seeding nor the increment runs until the result
            // is first enumerated.
            InitSeed();

            var nextValue = NextSeed(count);
            // Example: the counter is at 10 and count is 3, so IncrBy returns 13 and the loop
            // yields 11, 12 and 13.
            for (long i = nextValue - count + 1; i <= nextValue; i++)
            {
                yield return DoFormat(i);
            }
        }

        protected long NextSeed(long count)
        {
            return _redisClient.IncrBy(Key, count);
        }

        protected CodeGenerator(IRedisClient redisClient)
        {
            _redisClient = redisClient;
        }

        protected virtual string CreateCacheKey()
        {
            return GetType().Name + "_cg";
        }

        /// <summary>
        /// Example: a subclass named FooGenerator gets the key cg:FooGenerator_cg.
        /// </summary>
        protected string Key => "cg:" + CreateCacheKey();

        private void InitSeed()
        {
            var cacheKey = Key;
            // The seed is stored with no expiry, so LoadSeed is consulted only while the key is
            // absent. It is written only if the key is still absent, so a counter that another
            // caller has seeded and incremented meanwhile is kept.
            if (string.IsNullOrEmpty(_redisClient.Get(cacheKey)))
            {
                var seed = LoadSeed();
                _redisClient.Set(cacheKey, seed.ToString(), (TimeSpan?)null, When.NotExists);
            }
        }
    }
}
