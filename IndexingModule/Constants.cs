/*
 * Holds the Lucene version shared by indexing and searching, and hands out analyzers. Each
 * property read builds a new analyzer, which the caller then owns and must dispose.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Util;

namespace IndexingModule
{
    internal static class Constants
    {
        public static LuceneVersion LuceneVersion = LuceneVersion.LUCENE_48;

        public static Analyzer DefaultAnalyzer { get { return new StandardAnalyzer(LuceneVersion); } }

        public static Analyzer CaseInsensitiveWhitespaceAnalyzer { get { return new CaseInsensitiveWhitespaceAnalyzer(LuceneVersion); } }
    }
}
