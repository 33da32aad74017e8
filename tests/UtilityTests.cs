/*
 * Tests for the utility helpers, each judged by its observable result: a physical file store, the
 * JSON shape of option DTOs, property mapping with fallbacks, display formatting, URL and folder
 * joining, and lookups by key, type, code and role. Each test builds its own inputs, so no state
 * is shared between them. Only the file test touches disk, and it writes into a new temporary
 * folder.
 */
using Microsoft.Extensions.Options;
using Moonlit.Data;
using Sysato.Passport;
using Sysato.SelectOptions;
using Sysato.TreeOptions;
using Sysato.Utility;
using System.Collections;
using System.Text.Json;
using Xunit;

namespace Sysato.Tests;

/// <summary>
/// Minimal key object, so that the collection Get extension can be tested by its Guid Id.
/// </summary>
public class Item(Guid id) : IKeyObject<Guid>
{
    public Guid Id => id;
}

public class UtilityTests
{
    [Fact]
    public async Task FilesAreSavedUnderCatalogAndTimeFolders()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        // Both paths end in a slash because the asserts below join them to the relative URL
        // directly.
        var fileSystem = new PhysicalFileSystem(Options.Create(new SysatoFileSystemOptions { PhysicalPath = root + "/", VirtualPath = "/files/" }));

        var file = await fileSystem.SaveAsync("avatars", "me.PNG", [1, 2, 3]);

        // The returned URL is relative: the catalog, then five time folders, then a 36-character
        // GUID name that keeps the extension's original case.
        Assert.Matches(@"^avatars/\d{4}/\d{2}/\d{2}/\d{2}/\d{2}/[0-9a-f-]{36}\.PNG$", file.Url);
        // Split('/') indices 1 to 5 are the year, month, day, hour and minute folders;
        // concatenated, they read as yyyyMMddHHmm.
        var savedAt = DateTime.ParseExact(string.Concat(file.Url.Split('/')[1..6]), "yyyyMMddHHmm", null);
        // Comparing with DateTime.Now means the folders are named from the local clock; the
        // two-minute window allows for a minute rollover during the test.
        Assert.InRange(DateTime.Now - savedAt, TimeSpan.Zero, TimeSpan.FromMinutes(2));
        Assert.Equal([1, 2, 3], File.ReadAllBytes(Path.Combine(root, file.Url)));
        Assert.Equal("/files/" + file.Url, fileSystem.ResolveUrl(file.Url));
        // A null URL resolves to an empty string, not to the bare virtual prefix.
        Assert.Equal("", fileSystem.ResolveUrl(null));
        await Assert.ThrowsAsync<ArgumentNullException>(() => fileSystem.SaveAsync(null, "me.PNG", []));
        await Assert.ThrowsAsync<ArgumentNullException>(() => fileSystem.SaveAsync("avatars", null, []));
        await Assert.ThrowsAsync<ArgumentNullException>(() => fileSystem.SaveAsync("avatars", "me.PNG", null));
    }
    [Fact]
    public void OptionDtosCarryTheirJsonNames()
    {
        // Children serialize first, and a node built without a tooltip uses its value's text ("1"
        // for the root).
        var tree = new TreeDataOptionDto(1, "Root").AddChildren([new TreeDataOptionDto(2, "Leaf", "tip")]);
        Assert.Equal(
            "{\"children\":[{\"children\":[],\"text\":\"Leaf\",\"label\":\"Leaf\",\"tooltip\":\"tip\",\"value\":2,\"stringValue\":\"2\"}],"
            + "\"text\":\"Root\",\"label\":\"Root\",\"tooltip\":\"1\",\"value\":1,\"stringValue\":\"1\"}",
            JsonSerializer.Serialize(tree));

        // A null value gives an empty Id and StringValue rather than null.
        var none = new PickerItemDto(null, "None");
        Assert.Equal(("None", "", ""), (none.Label, none.Id, none.StringValue));
        var five = new SelectListDto(5, "Five");
        Assert.Equal(("Five", "5", "5"), (five.Label, five.Id, five.StringValue));
    }

    [Fact]
    public void PropertyMapperFallsBackWhenTheValueIsMissing()
    {
        var mapper = new PropertyMapper();
        var date = new DateTime(2026, 1, 2);
        // The first argument is the value and the second the fallback; a null value yields the
        // fallback, and the next line shows a non-null value wins even over a null fallback.
        Assert.Equal(7L, mapper.Map((long?)null, 7L));
        Assert.Equal(3L, mapper.Map((long?)3, (long?)null));
        Assert.Equal(date, mapper.Map((DateTime?)null, date));
        Assert.Equal(1.5m, mapper.Map((decimal?)null, 1.5m));
        Assert.Equal(-1, mapper.Map((int?)null, -1));
        Assert.True(mapper.Map((bool?)null, true));
        // With an int fallback, an enum value maps to its numeric value.
        Assert.Equal(2, mapper.Map(Color.Green, 0));
        var id = Guid.NewGuid();
        Assert.Equal(id.ToString(), mapper.Map(id, "none"));
        // An empty string counts as missing, but whitespace does not.
        Assert.Equal("none", mapper.Map("", "none"));
        Assert.Equal(" ", mapper.Map(" ", "none"));
        // MapEnum turns a number into the enum member and falls back on null.
        Assert.Equal(Color.Green, PropertyMapperUtility.MapEnum(2, Color.Red));
        Assert.Equal(Color.Red, PropertyMapperUtility.MapEnum(null, Color.Red));
    }

    [Fact]
    public void NumbersAndTextAreShownForPeople()
    {
        // 2.345 becomes 2.34, not 2.35.
        Assert.Equal(2.34m, 2.345m.ToMoney());
        // The rate is the percentage divided by 100.
        Assert.Equal(0.075m, 7.5m.ToRate());
        // A 16-digit account keeps its first four and last four digits around three asterisks,
        // while a 7-digit one is returned unchanged.
        Assert.Equal("6222***7890", "6222021234567890".AsBankAccountDisplay());
        Assert.Equal("1234567", "1234567".AsBankAccountDisplay());
        Assert.Equal("", "".AsNameDisplay());
        // A two-letter name keeps only its first letter; "Alice" keeps its first and last letters,
        // with one asterisk for each of the three hidden letters.
        Assert.Equal("L*", "Li".AsNameDisplay());
        Assert.Equal("A***e", "Alice".AsNameDisplay());
    }

    [Fact]
    public void UrlsAndFoldersAreJoined()
    {
        // The slashes at the join collapse into one.
        Assert.Equal("http://files/a/b.png", UriUtil.Combine("http://files/a/", "/b.png"));
        // A t<digits>=1 parameter is appended, starting with "?" or, when a query already exists,
        // with "&".
        Assert.Matches(@"^/a\.js\?t\d+=1$", UriUtil.AddRandom("/a.js"));
        Assert.Matches(@"^/a\.js\?v=2&t\d+=1$", UriUtil.AddRandom("/a.js?v=2"));
        Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "sysato", "logs"), PathUtility.GetSysatoRuntimeFolder("logs"));
    }

    [Fact]
    public void LookupsFindItemsTypesAndRoles()
    {
        var id = Guid.NewGuid();
        Item[] items = [new Item(Guid.NewGuid()), new Item(id)];
        // Get returns the same instance whose Id matches, and null for a null key.
        Assert.Same(items[1], items.Get(id));
        Assert.Null(items.Get((Guid?)null));

        // Arrays and generic lists yield their element type; string and the non-generic ArrayList
        // yield null.
        Assert.Equal(typeof(int), typeof(int[]).TrimFromEnumerable());
        Assert.Equal(typeof(string), typeof(List<string>).TrimFromEnumerable());
        Assert.Null(typeof(string).TrimFromEnumerable());
        Assert.Null(typeof(ArrayList).TrimFromEnumerable());

        // GUID text converts to a Guid; other text has no Guid and stays readable as the code, and
        // a null GuidOrCode casts to a null Guid.
        Assert.Equal(id, (Guid?)GuidOrCode.Create(id.ToString()));
        Assert.Null((Guid?)GuidOrCode.Create("A-100"));
        Assert.Equal("A-100", (string)GuidOrCode.Create("A-100"));
        Assert.Null((Guid?)(GuidOrCode)null);

        var token = new AuthorizeToken { UserName = "ann", Privileges = ["Admin"] };
        // The role check against Privileges ignores case.
        Assert.True(token.IsInRole("admin"));
        Assert.False(token.IsInRole("user"));
        // PropertyGetter, built from the PropertyInfo, reads that property from any instance
        // passed to it.
        var metadata = new PropertyRuntimeMetadata { PropertyInfo = typeof(AuthorizeToken).GetProperty(nameof(AuthorizeToken.UserName)) };
        Assert.Equal("ann", metadata.PropertyGetter(token));
    }
}
