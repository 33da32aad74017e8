/*
 * Stands in for the Moonlit framework, which no registry serves: the Redis client contract that
 * CodeGenerator calls.
 */
namespace Moonlit.RedisClient
{
    public interface IRedisClient
    {
        string Get(string key);

        void Set(string key, string value, TimeSpan? expiry, StackExchange.Redis.When when = StackExchange.Redis.When.Always);

        long IncrBy(string key, long value);
    }

    /// <summary>
    /// Stands in for the framework's Redis client: hands each call on to StackExchange.Redis.
    /// </summary>
    public class RedisClient : IRedisClient
    {
        private readonly StackExchange.Redis.IDatabase _database;

        public RedisClient(string configuration)
        {
            _database = StackExchange.Redis.ConnectionMultiplexer.Connect(configuration).GetDatabase();
        }

        public string Get(string key)
        {
            return _database.StringGet(key);
        }

        public void Set(string key, string value, TimeSpan? expiry, StackExchange.Redis.When when = StackExchange.Redis.When.Always)
        {
            _database.StringSet(key, value, expiry, when);
        }

        public long IncrBy(string key, long value)
        {
            return _database.StringIncrement(key, value);
        }
    }
}
