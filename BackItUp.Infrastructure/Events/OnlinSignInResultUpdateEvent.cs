/*
 * Prism event type with an untyped object payload and no members of its own.
 */
using Microsoft.Practices.Prism.Events;
namespace BackItUp.Infrastructure.Events
{
  public  class OnlinSignInResultUpdateEvent: CompositePresentationEvent<object>
    {
    }
}
