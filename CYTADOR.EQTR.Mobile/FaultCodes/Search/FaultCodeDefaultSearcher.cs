/*
 * Implements fault-code searching on top of the injected data accessor and turns every result into
 * a list. The two Search overloads filter all records of a source in memory, either by exact code
 * or by a caller predicate. LookupSearch builds a field-to-words lookup with the query builder and
 * hands it to the accessor's per-field search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.FaultCodes.DataAccessors;

namespace CYTADOR.EQTR.Mobile.FaultCodes.Search;

internal class FaultCodeDefaultSearcher : IFaultCodeSearcher, ITransientDependency
{
    private readonly IFaultCodesDataAccessor _faultCodesDataAccessor;
    public FaultCodeDefaultSearcher(IFaultCodesDataAccessor faultCodesDataAccessor)
    {
        _faultCodesDataAccessor = faultCodesDataAccessor;
    }

    public List<FaultCode> Search(string sourcePath, string faultCode)
    {
        // The string == comparison is ordinal and case-sensitive.
        return _faultCodesDataAccessor.Get(sourcePath,e=>e.Code == faultCode).ToList();
    }
    public List<FaultCode> Search(string sourcePath, Func<FaultCode,bool> expr)
    {
        return _faultCodesDataAccessor.Get(sourcePath,expr).ToList();
    }
    public List<FaultCode> LookupSearch(string sourcePath, ILookupQueryBuilder queryBuilder)
    {
        var resultDtos = _faultCodesDataAccessor.PerFieldWildcardGet(sourcePath, queryBuilder.Build());
        return resultDtos.ToList();
    }
}
