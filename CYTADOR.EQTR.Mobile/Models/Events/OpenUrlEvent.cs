/*
 * Prism pub-sub event whose payload is a single string.
 */
using Prism.Events;

namespace CYTADOR.EQTR.Mobile.Models.Events;

public class OpenUrlEvent : PubSubEvent<string>
{
}
