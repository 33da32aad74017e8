/*
 * Turns a stored key into the display name of the record it points to. The key is converted to the
 * type named by EntityKeyType and looked up in the distributed cache under the entity type. On a
 * miss, the entity's finder helper loads the record, and its text is cached and logged. Unknown
 * records are cached under a marker and shown as empty text.
 */
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Moonlit;
using Moonlit.DependencyInjection;
using Moonlit.Formatting;
using Sysato.Utility;
using System;

namespace Sysato.ValueFormatters
{
    /// <summary>
    /// 将entity转换成对应的VALUE
    /// </summary>
    [TypeAlias("EntityFormatter")]
    public class EntityValueFormatter : IValueFormatter, ITransientDependency
    {
        private readonly ILogger<EntityValueFormatter> _logger;
        public string EntityType { get; set; }

        public string EntityKeyType { get; set; }

        public EntityValueFormatter(ILogger<EntityValueFormatter> logger)
        {
            this._logger = logger;
        }

        public string Format(FormattingContext context)
        {
            var rowValue = context.Value;
            var service = context.ServiceProvider;
            if (rowValue == null)
            {
                return null;
            }
            var cache = service.GetRequiredService<IDistributedCache>();
            try
            {
                var keyType = TypeAlias.GetType(EntityKeyType);
                var entityType = TypeAlias.GetType(EntityType);
                // If EntityKeyType resolves to Int32, a value of "42" becomes 42 here, before the
                // cache lookup.
                rowValue = Convert.ChangeType(rowValue, keyType);
                var nameValue = DistributedCacheCacheUtility.GetName(cache, entityType, rowValue);

                if (nameValue == null)
                {
                    var finderHelper = typeof(EntityFinderHelper<>).MakeGenericType(entityType);
                    // A record that is not found becomes the marker, so it is cached and not
                    // looked up again.
                    nameValue = ((IEntityFinderHelper)service.GetService(finderHelper)).Get(rowValue, service)?.ToString() ?? "___unknow";
                    DistributedCacheCacheUtility.SetName(cache, entityType, rowValue.ToString(), nameValue);
                    _logger.LogInformation(string.Format("set {0}#{1} = '{2}'into cache", entityType.FullName, rowValue, nameValue));
                }
                if (nameValue == "___unknow")
                {
                    return String.Empty;
                }
                return nameValue;
            }
            catch (Exception e)
            {
                // Any failure, such as an unresolved alias or a failed conversion, is rethrown
                // with the key and entity alias.
                throw new MoonlitFaultException(string.Format("无法通过{0}获取查找对象{1}", rowValue, this.EntityType), e);
            }
        }

    }


}
