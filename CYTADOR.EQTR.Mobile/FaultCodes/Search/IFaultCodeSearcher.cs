/*
 * Searches fault codes at a source path by code text, by a built lookup of field patterns, or by a
 * predicate.
 */
namespace CYTADOR.EQTR.Mobile.FaultCodes.Search;

public interface IFaultCodeSearcher
{
    List<FaultCode> Search(string sourcePath, string faultCode);

    List<FaultCode> LookupSearch(string sourcePath, ILookupQueryBuilder queryBuilder);

    List<FaultCode> Search(string sourcePath, Func<FaultCode, bool> expr);
}
