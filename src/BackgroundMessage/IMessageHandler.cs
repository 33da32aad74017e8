/*
 * Contract for handling a message wrapped in a context object, producing an asynchronous boolean
 * result.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Sysato.BackgroundMessage
{
    public interface IMessageHandler<TMessage>
    {
        Task<bool> Handle(HandleContext<TMessage> args, CancellationToken cancellationToken);
    }

    public class HandleContext<TMessage>
    {
        public TMessage Message { get; set; }
    }
}
