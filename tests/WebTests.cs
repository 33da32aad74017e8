/*
 * Integration tests that host a real ASP.NET Core app and exercise the reply envelope, raw body
 * binding, choosing a captcha service by name, localized validation messages and the Guid required
 * check. WebApp builds and starts the host once, and xUnit shares it across WebTests through the
 * class fixture. The tests then reach it either over HTTP through its client or directly through
 * its service provider. ReplyController serves fixed replies so that every JSON field can be
 * checked against known values.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Moonlit;
using Sysato.Api;
using Sysato.DataAnnotations;
using Sysato.Validation;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Text;
using System.Text.Json;
using Xunit;

namespace Sysato.Tests;

/// <summary>
/// Every action lives under "test/" and returns a fixed value that the tests assert against.
/// </summary>
[Route("test")]
public class ReplyController : ControllerBase
{
    [HttpGet("success")]
    public IActionResult Success() => ApiResultData.Success("t1", new { id = 7 }).AsJson();

    [HttpGet("typed")]
    public IActionResult Typed() => new ApiResultData<int[]> { TraceId = "t2", Code = 200, Data = [1, 2] }.AsJson();

    [HttpGet("failure")]
    public IActionResult Failure()
    {
        var errors = new Dictionary<string, string> { ["name"] = "Name is required", ["age"] = "Age is wrong" };
        var reply = ApiResultData.Failure("t3", 400, null, errors);
        // Clearing the dictionary after building the reply checks that the reply keeps its own
        // copy, since the test still finds both entries.
        errors.Clear();
        return reply.AsJson();
    }

    [HttpPost("raw")]
    public string Raw([RawBody] string body) => body ?? "(null)";
}

/// <summary>
/// Accepts every code; only Name matters, because the factory picks a service by it.
/// </summary>
public class NamedCaptcha(string name) : ICaptchaVerifyService
{
    public string Name => name;

    public Task<bool> ValidateCaptcha(string key, string value, bool deleteIfSuccess) => Task.FromResult(true);
}

public class WebApp : IAsyncLifetime
{
    public WebApplication App { get; private set; }

    public HttpClient Client { get; private set; }

    public async Task InitializeAsync()
    {
        var builder = WebApplication.CreateBuilder();
        // Port 0 lets the operating system pick a free port, which is read back from App.Urls
        // after the host starts.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Logging.ClearProviders();
        // Needed so that controllers in the test assembly are discovered.
        builder.Services.AddControllers().AddApplicationPart(typeof(WebApp).Assembly);
        builder.Services.AddScoped<CaptchaVerifyServiceFactory>();
        // Two registrations of the same interface; the factory tells them apart by Name.
        builder.Services.AddScoped<ICaptchaVerifyService>(_ => new NamedCaptcha("sms"));
        builder.Services.AddScoped<ICaptchaVerifyService>(_ => new NamedCaptcha("image"));
        builder.Services.AddLocalization();
        // Every attribute gets a localizer for the "Validation" resource in this assembly, so the
        // message tests below see keys such as "default.Required".
        builder.Services.Configure<ValidationOptions>(o => o.ValidationLocalizerProvider = (attr, factory) => factory.Create("Validation", "Sysato.Tests"));
        App = builder.Build();
        App.MapControllers();
        await App.StartAsync();
        // This must come after StartAsync, because only then does Urls hold the actual bound port.
        Client = new HttpClient { BaseAddress = new Uri(App.Urls.Single()) };
    }

    public async Task DisposeAsync() => await App.DisposeAsync();
}

public class WebTests(WebApp web) : IClassFixture<WebApp>
{
    /// <summary>
    /// Fails the test on any status other than 200, then returns the parsed root element.
    /// </summary>
    private async Task<JsonElement> GetJson(string url)
    {
        var response = await web.Client.GetAsync(url);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    [Fact]
    public async Task RepliesCarryTheEnvelope()
    {
        var success = await GetJson("test/success");
        Assert.Equal(200, success.GetProperty("code").GetInt32());
        Assert.Equal(7, success.GetProperty("data").GetProperty("id").GetInt32());
        Assert.Equal("t1", success.GetProperty("traceId").GetString());
        // serverId is the host name, and debugInfomation is the JSON name exactly as spelled.
        Assert.Equal(Dns.GetHostName(), success.GetProperty("serverId").GetString());
        Assert.True(DateTime.TryParse(success.GetProperty("endAt").GetString(), out _));
        Assert.Equal("", success.GetProperty("debugInfomation").GetString());

        var typed = await GetJson("test/typed");
        // Typed data keeps its array shape in the JSON.
        Assert.Equal("[1,2]", typed.GetProperty("data").GetRawText());

        var failure = await GetJson("test/failure");
        Assert.Equal(400, failure.GetProperty("code").GetInt32());
        // With a null message, msg takes the first member error's text.
        Assert.Equal("Name is required", failure.GetProperty("msg").GetString());
        Assert.Equal("Age is wrong", failure.GetProperty("memberErrors").GetProperty("age").GetString());
    }

    [Fact]
    public async Task RawBodyBindsJsonTextOnly()
    {
        const string json = "{ \"a\": [1, 2] }";
        var raw = await web.Client.PostAsync("test/raw", new StringContent(json, Encoding.UTF8, "application/json"));
        Assert.Equal(json, await raw.Content.ReadAsStringAsync());

        // A body sent as text/plain is not bound and reaches the action as null.
        var plain = await web.Client.PostAsync("test/raw", new StringContent(json, Encoding.UTF8, "text/plain"));
        Assert.Equal("(null)", await plain.Content.ReadAsStringAsync());
    }

    [Fact]
    public void CaptchaServiceIsChosenByExactName()
    {
        using var scope = web.App.Services.CreateScope();
        var factory = scope.ServiceProvider.GetRequiredService<CaptchaVerifyServiceFactory>();
        Assert.Equal("image", factory.Get("image").Name);
        // Names must match exactly, so a different case throws a validation exception.
        Assert.Throws<MoonlitValidationException>(() => factory.Get("Image"));
    }

    [Fact]
    public void ErrorMessagesComeFromTheLocalizer()
    {
        var context = new ValidationContext(new object(), web.App.Services, null);
        var required = new RequiredAttribute();
        // A null prefix becomes "default", and the given "Required" name is the key.
        required.UpdateSRErrorMessage(null, "Required", context);
        Assert.Equal("default.Required", required.ErrorMessage);

        var named = new RequiredAttribute { ErrorMessageResourceName = "Name" };
        // ErrorMessageResourceName replaces the given name in the key, and FormatErrorMessage
        // returns the same text.
        named.UpdateSRErrorMessage("user", "Required", context);
        Assert.Equal("user.Name", named.ErrorMessage);
        Assert.Equal("user.Name", named.FormatErrorMessage("Name"));

        var explicitMessage = new RequiredAttribute { ErrorMessage = "Fill it in" };
        explicitMessage.UpdateSRErrorMessage(null, "Required", context);
        // A message set explicitly is left as is.
        Assert.Equal("Fill it in", explicitMessage.ErrorMessage);

        // A provider without configured ValidationOptions leaves ErrorMessage null.
        var noProvider = new ServiceCollection().AddOptions().AddLocalization().BuildServiceProvider();
        var unset = new RequiredAttribute();
        unset.UpdateSRErrorMessage(null, "Required", new ValidationContext(new object(), noProvider, null));
        Assert.Null(unset.ErrorMessage);
    }

    [Fact]
    public void GuidRequiredRejectsNullAndEmpty()
    {
        var attribute = new GuidRequiredAttribute();
        // Both null and Guid.Empty count as missing.
        Assert.False(attribute.IsValid(null));
        Assert.False(attribute.IsValid(Guid.Empty));
        Assert.True(attribute.IsValid(Guid.NewGuid()));
    }
}
