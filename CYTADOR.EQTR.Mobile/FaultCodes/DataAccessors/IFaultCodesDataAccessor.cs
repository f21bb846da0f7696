/*
 * Reads fault codes from a source path: all of them, those matching a predicate, or those matching
 * per-field wildcard patterns.
 */
namespace CYTADOR.EQTR.Mobile.FaultCodes.DataAccessors;

public interface IFaultCodesDataAccessor
{
    IEnumerable<FaultCode> GetAll(string sourcePath);

    IEnumerable<FaultCode> Get(string sourcePath, Func<FaultCode, bool> expr);

    IEnumerable<FaultCode> PerFieldWildcardGet(string sourcePath, ILookup<string, string> fieldPatterns);
}
