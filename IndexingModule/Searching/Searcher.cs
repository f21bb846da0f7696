/*
 * Reads a Lucene index from a directory path, opening and closing the directory and reader within
 * each call. GetAllDocs returns every document. Search ORs together one substring regex query for
 * each requested field that the index marks as indexed, then pages the hits through
 * BuildSearchResult. Field metadata comes from GetFieldsInfo, which opens its own readers, so
 * Search opens the index twice. A missing directory gives an empty result instead of an error.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using System.Collections;
using System.Text.RegularExpressions;
using Directory = System.IO.Directory;

namespace IndexingModule.Searching
{
    public class Searcher
    {
        /// <summary>
        /// Used only by GetDefaultQuery, and it lowercases tokens the same way the analyzer used
        /// for indexing does.
        /// </summary>
        private Analyzer _analyzer = Constants.CaseInsensitiveWhitespaceAnalyzer;
        public IndexSearchResult GetAllDocs(string pathToIndexedDir)
        {
            if (!Directory.Exists(pathToIndexedDir))
            {
                return IndexSearchResult.Empty();
            }

            using var directory = FSDirectory.Open(pathToIndexedDir);            
            using IndexReader reader = DirectoryReader.Open(directory);
            var searcher = new IndexSearcher(reader);

            var query = new MatchAllDocsQuery();
            // Asking for MaxDoc hits guarantees every document is returned; Lucene rejects a count
            // of zero, so an empty index asks for one.
            var result = searcher.Search(query, null, Math.Max(1, reader.MaxDoc));
            return BuildSearchResult(result, searcher, null, null);

        }


        /// <summary>
        /// Each pattern becomes a SHOULD clause, so a document that matches any one field is a hit,
        /// and matching more fields scores higher. Patterns for unknown or unindexed fields are
        /// skipped; if none remain, the BooleanQuery has no clauses and matches nothing.
        /// </summary>
        public IndexSearchResult Search(string pathToIndexedDir, IEnumerable<(string fieldName, string value)> fieldPatterns, int? skip = null, int? take = null)
        {
            if (!Directory.Exists(pathToIndexedDir))
            {
                return IndexSearchResult.Empty();
            }

            using var directory = FSDirectory.Open(pathToIndexedDir);
            using IndexReader reader = DirectoryReader.Open(directory);
            var searcher = new IndexSearcher(reader);

            var query = new BooleanQuery();

            var fieldsInfo = GetFieldsInfo(pathToIndexedDir);
            foreach (var fieldPattern in fieldPatterns)
            {
                if (fieldsInfo.ContainsKey(fieldPattern.fieldName) && fieldsInfo[fieldPattern.fieldName].IsIndexed)
                {
                    query.Add(GetRegExQuery(fieldPattern.fieldName, fieldPattern.value), Occur.SHOULD);
                }

            }


            var result = searcher.Search(query, null, Math.Max(1, reader.MaxDoc));
            return BuildSearchResult(result, searcher, skip, take);

        }

        /// <summary>
        /// Example: the text "A.b" becomes the regex ".*a\.b.*", which matches a term such as
        /// "xa.by". Tokens of text fields are split at whitespace, so text that contains a space
        /// matches no term of those fields.
        /// </summary>
        private Query GetRegExQuery(string fieldName, string text)
        {
            // Lowercased to match terms produced by the lowercasing analyzer. Every character but
            // letters and digits is escaped, so the text matches literally, and the pattern is
            // wrapped in ".*" on both sides so it matches any term containing the text.
            var term = new Term(fieldName, ".*" + Regex.Replace(text.ToLower(), @"[^\p{L}\p{N}]", @"\$0") + ".*");
            return new RegexpQuery(term);
        }

        /// <summary>
        /// Escapes query syntax so the text is parsed as plain words, which the analyzer then
        /// splits at whitespace and lowercases.
        /// </summary>
        private Query GetDefaultQuery(string fieldName, string text)
        {
            var parser = new QueryParser(Constants.LuceneVersion, fieldName, _analyzer);
            return parser.Parse(QueryParser.Escape(text));
        }


        /// <summary>
        /// Hits keep Lucene's score order. Example: 25 hits with skip 10 and take 10 give hits 11
        /// to 20 with TotalCount 25. Stored fields are loaded through the searcher, so this must
        /// run while the reader is open.
        /// </summary>
        private IndexSearchResult BuildSearchResult(TopDocs result, IndexSearcher searcher, int? skip, int? take)
        {
            return new IndexSearchResult()
            {
                TotalCount = result.ScoreDocs.Length,
                FoundDocuments = result.ScoreDocs
                .Skip(skip ?? 0)
                .Take(take ?? result.ScoreDocs.Length)
                .Select(scoreDoc => new FoundDocument
                {
                    Score = scoreDoc.Score,
                    Fields = searcher.Doc(scoreDoc.Doc).Fields.Select(field => new FoundDocumentField
                    {
                        Name = field.Name,                        
                        IsIndexed = field.IndexableFieldType.IsIndexed,
                        IsTokenized = field.IndexableFieldType.IsTokenized,
                        Value = field.GetStringValue()                        
                    }).ToList()
                }).ToList()
            };
        }

        /// <summary>
        /// Maps each field name to its metadata across all given directories; when a field appears
        /// in several segments, the last segment read replaces the earlier entries.
        /// </summary>
        private Dictionary<string, FieldInfo> GetFieldsInfo(params string[] pathToIndexedDirs)
        {
            var readers = new List<IndexReader>();

            var directories = new List<FSDirectory>();
            foreach (var pathToIndexedDir in pathToIndexedDirs)
            {
                FSDirectory directory = FSDirectory.Open(pathToIndexedDir);
                directories.Add(directory);
                readers.Add(DirectoryReader.Open(directory));
            }

            using var multiReader = new MultiReader(readers.ToArray());

            var result = new Dictionary<string, FieldInfo>();
            foreach (var atomicReader in multiReader.Leaves)
            {
                foreach (var fieldInfo in atomicReader.AtomicReader.FieldInfos)
                {
                    result[fieldInfo.Name] = fieldInfo;
                }
            }

            // The directories are closed once the readers on them are.
            multiReader.Dispose();
            directories.ForEach(directory => directory.Dispose());
            return result;
        }

        /// <summary>
        /// Returns the names of fields found in any of the given indexes, in no fixed order.
        /// </summary>
        public string[] GetFileds(params string[] pathToIndexedDirs)
        {            
            return GetFieldsInfo(pathToIndexedDirs).Select(e=> e.Key).ToArray();
        }
    }



    public enum SearchOperator
    {
        AND, OR, NOT
    }



}
