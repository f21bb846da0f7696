/*
 * Splits text into tokens at whitespace only and lowercases each token, so indexed terms keep
 * their punctuation but match regardless of case.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Util;

namespace IndexingModule
{
    public class CaseInsensitiveWhitespaceAnalyzer : Analyzer
    {
        private readonly LuceneVersion _luceneVersion;
        public CaseInsensitiveWhitespaceAnalyzer(LuceneVersion luceneVersion)
        {
            _luceneVersion = luceneVersion;
        }

        protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
        {
            Tokenizer source = new WhitespaceTokenizer(_luceneVersion, reader);
            // The filter wraps the tokenizer, so every token is lowercased before it becomes a
            // term.
            TokenStream filter = new LowerCaseFilter(_luceneVersion, source);
            return new TokenStreamComponents(source, filter);
        }
    }    
}
