/*
 * Produces a lookup in which each key can hold several string values.
 */
namespace CYTADOR.EQTR.Mobile.FaultCodes.Search;

public interface ILookupQueryBuilder
{
    ILookup<string, string> Build();
}
