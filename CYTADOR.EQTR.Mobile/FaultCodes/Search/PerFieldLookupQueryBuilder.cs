/*
 * Turns a search expression into a lookup that pairs every given field with every word of the
 * expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.FaultCodes.DataAccessors;

namespace CYTADOR.EQTR.Mobile.FaultCodes.Search;

public class PerFieldLookupQueryBuilder : ILookupQueryBuilder
{
    private readonly IEnumerable<string> _fields;
    private readonly string _searchExpr;

    public PerFieldLookupQueryBuilder(IEnumerable<string> fields, string searchExpr)
    {
        _fields = fields;
        _searchExpr = searchExpr;
    }

    public ILookup<string, string> Build()
    {

        // Words are split on spaces, and one-character words are dropped. For example, fields Code
        // and Message with a pump fail give Code→pump, fail and Message→pump, fail.
        var expWords = _searchExpr.Split(" ", StringSplitOptions.RemoveEmptyEntries).Where(w=>w.Length>1);

        return _fields.SelectMany(field => expWords.Select(expWord => new {Field = field,ExpWord = expWord}))
            .ToLookup(p => p.Field, p => p.ExpWord);
    }
}
