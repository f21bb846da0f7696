/*
 * Translates FaultCode property names into index field names, comparing them case-insensitively by
 * lowercasing. A lookup that finds no mapping returns an empty string instead of throwing. The
 * search variant checks a search-only table first and falls back to the ordinary mapping.
 */
using System.Collections.Generic;

namespace CYTADOR.EQTR.Mobile.FaultCodes.DataAccessors.Lucene;

internal static class LuceneFieldNameParser {
    /// <summary>
    /// Keys are lowercased property names, so callers may pass any casing. Values are the index
    /// field names.
    /// </summary>
    private static readonly Dictionary<string, string> _fieldsMapping = new Dictionary<string, string> {
        { nameof(FaultCode.ATA).ToLower(), "ATA" },
        { nameof(FaultCode.Code).ToLower(), "FaultCode" },
        { nameof(FaultCode.Message).ToLower(), "Message" },
        { nameof(FaultCode.Description).ToLower(), "Description" },
        { nameof(FaultCode.CorrectiveAction).ToLower(), "CorrectiveAction" },
        { nameof(FaultCode.Reference).ToLower(), "Reference" },
        { nameof(FaultCode.FixTimeline).ToLower(), "FixTimeline" },
        { nameof(FaultCode.Title).ToLower(), "Title" }
    };

    /// <summary>
    /// A field listed here is searched under this index field instead of its entry in
    /// _fieldsMapping.
    /// </summary>
    private static readonly Dictionary<string, string> _searchByFieldsMapping = new Dictionary<string, string> {
        { nameof(FaultCode.Message).ToLower(), "ZENSAREX_SEARCH_MESSAGE" },
    };

    public static string GetLuceneFieldNameOrEmptyString(string dtoFieldName) {
        // A null name throws at ToLower.
        string fieldNameNormalized = dtoFieldName.ToLower();
        if (!_fieldsMapping.ContainsKey(fieldNameNormalized))
            return string.Empty;

        return _fieldsMapping[fieldNameNormalized];
    }

    public static string GetLuceneSearchFieldNameOrEmptyString(string dtoFieldName)
    {
        string fieldNameNormalized = dtoFieldName.ToLower();
        // The fallback is computed on every call, even when an override exists. For example,
        // message returns the override, Code gives FaultCode and an unknown name gives empty.
        return _searchByFieldsMapping.GetValueOrDefault(fieldNameNormalized,GetLuceneFieldNameOrEmptyString(dtoFieldName));
    }
}
