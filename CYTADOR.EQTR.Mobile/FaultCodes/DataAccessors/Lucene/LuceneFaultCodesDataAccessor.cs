/*
 * Reads fault codes from a Lucene index at a given path through Searcher and maps the found
 * documents to FaultCode objects with the injected IDataMapper. Get loads every document and
 * filters it in memory with the caller's predicate. PerFieldWildcardGet turns FaultCode property
 * names into index field names and passes the resulting field and pattern pairs to
 * Searcher.Search. Each call creates a new Searcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.FaultCodes.Search;
using IndexingModule.Searching;

namespace CYTADOR.EQTR.Mobile.FaultCodes.DataAccessors.Lucene;

internal class LuceneFaultCodesDataAccessor:IFaultCodesDataAccessor,ITransientDependency {

    private readonly IDataMapper _dataMapper;

    public LuceneFaultCodesDataAccessor(IDataMapper dataMapper) {
        _dataMapper = dataMapper;
    }

    public IEnumerable<FaultCode> Get(string sourcePath, Func<FaultCode, bool> expr) {
        return GetAll(sourcePath).Where(expr);
    }

    public IEnumerable<FaultCode> GetAll(string sourcePath) {
        var luceneSearchResult = new Searcher().GetAllDocs(sourcePath);
        // Documents with no fields are skipped before mapping.
        return _dataMapper.Map<List<FaultCode>>(luceneSearchResult.FoundDocuments.Where(d => d.Fields.Count > 0));
    }

    public IEnumerable<FaultCode> PerFieldWildcardGet(string sourcePath, ILookup<string, string> fieldPatterns) {

        var keyValues = new List<(string key, string value)>();

        foreach (var fieldWithPatterns in fieldPatterns) {
            // Keys that have no index field name come back empty and are skipped, so unknown
            // fields add no terms. Each remaining pattern becomes its own pair: for example,
            // Message with the patterns pump and fail gives two pairs on the Message search field.
            var luceneFieldName = LuceneFieldNameParser.GetLuceneSearchFieldNameOrEmptyString(fieldWithPatterns.Key);
            if (!string.IsNullOrEmpty(luceneFieldName)) {
                foreach (var pattern in fieldWithPatterns) {
                    keyValues.Add((luceneFieldName, pattern));
                }
            }
        }

        var luceneSearchResult = new Searcher().Search(sourcePath, keyValues);
        return _dataMapper.Map<List<FaultCode>>(luceneSearchResult.FoundDocuments);
    }
}
