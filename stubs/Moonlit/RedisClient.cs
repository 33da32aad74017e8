/*
 * Stands in for the Moonlit framework, which no registry serves: the Redis client contract that
 * CodeGenerator calls.
 */
namespace Moonlit.RedisClient
{
    public interface IRedisClient
    {
        string Get(string key);

        void Set(string key, string value, TimeSpan? expiry);

        long IncrBy(string key, long value);
    }
}
