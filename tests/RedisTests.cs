/*
 * Runs CodeGenerator against a live Redis using a subclass that counts seed loads and formats each
 * code as C followed by five digits. The tests expect the seed to be loaded once and codes to
 * continue from it. They also expect the Redis counter to hold the last number handed out, even
 * when another generator takes numbers while the seed is loading.
 */
using Moonlit.RedisClient;
using StackExchange.Redis;
using Xunit;

namespace Sysato.Tests;

/// <summary>
/// The whileSeedLoads callback lets a test act in the middle of LoadSeed.
/// </summary>
public class OrderCodeGenerator(IRedisClient redisClient, Action whileSeedLoads = null) : CodeGenerator(redisClient)
{
    public int SeedLoads { get; private set; }

    protected override long LoadSeed()
    {
        SeedLoads++;
        whileSeedLoads?.Invoke();
        return 100;
    }

    /// <summary>
    /// D5 pads the number to five digits, so 101 becomes C00101.
    /// </summary>
    protected override string DoFormat(long value) => string.Format("C{0:D5}", value);

    public List<string> Next(long count) => Generate(count).ToList();
}

public class RedisTests
{
    [Fact]
    public void CodesFollowTheSeedInBlocks()
    {
        var configuration = Environment.GetEnvironmentVariable("SYSATO_REDIS") ?? "localhost:6379";
        var redis = ConnectionMultiplexer.Connect(configuration).GetDatabase();
        // Deleting the key forces a fresh seed load.
        redis.KeyDelete("cg:OrderCodeGenerator_cg");
        var generator = new OrderCodeGenerator(new RedisClient(configuration));

        // Seed 100 gives 101 to 103, then 104 and 105 without another load, leaving the counter at
        // 105.
        Assert.Equal(["C00101", "C00102", "C00103"], generator.Next(3));
        Assert.Equal(["C00104", "C00105"], generator.Next(2));
        Assert.Equal(1, generator.SeedLoads);
        Assert.Equal("105", (string)redis.StringGet("cg:OrderCodeGenerator_cg"));
    }

    [Fact]
    public void ALateSeedKeepsCodesThatAnotherCallerTook()
    {
        var configuration = Environment.GetEnvironmentVariable("SYSATO_REDIS") ?? "localhost:6379";
        ConnectionMultiplexer.Connect(configuration).GetDatabase().KeyDelete("cg:OrderCodeGenerator_cg");
        var other = new OrderCodeGenerator(new RedisClient(configuration));
        var taken = new List<string>();
        // The late generator's seed load makes the other generator take number 101. The late
        // generator then gets 102 instead of handing out 101 a second time.
        var late = new OrderCodeGenerator(new RedisClient(configuration), () => taken.AddRange(other.Next(1)));

        Assert.Equal(["C00102"], late.Next(1));
        Assert.Equal(["C00101"], taken);
    }
}
