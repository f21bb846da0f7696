/*
 * Builds Lucene documents from field name and value pairs and adds them to an index on disk.
 * Callers fill MultivaluedFileds, TextFields and IntFields first. Then they create a document,
 * call IndexField once per value, and pass the document to AddDocument. IndexField splits
 * multi-valued input through MultiValuedFieldOptions and hands each piece to IndexSingleValue,
 * which picks the Lucene field type from those sets. Dispose releases the writer, directory and
 * analyzer together.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Store;
using Field = Lucene.Net.Documents.Field;

namespace IndexingModule.Indexing
{
    public class Indexer : IDisposable
    {
        private readonly Analyzer _analyzer;

        private readonly FSDirectory _directory;

        private readonly IndexWriter _indexWriter;


        /// <summary>
        /// Maps a field name to its splitting options; each part of a listed field's value is added
        /// as its own field with the same name.
        /// </summary>
        public readonly Dictionary<string, MultiValuedFieldOptions> MultivaluedFileds = new Dictionary<string, MultiValuedFieldOptions>();

        public readonly HashSet<string> TextFields = new HashSet<string>();

        public readonly HashSet<string> IntFields = new HashSet<string>();

        public Indexer(string indexesDirPath)
        {
            _analyzer = Constants.CaseInsensitiveWhitespaceAnalyzer;
            _directory = FSDirectory.Open(indexesDirPath);
            // The writer takes the index write lock until Dispose, so only one Indexer can work on
            // a directory at a time. If it cannot open, the directory and analyzer are released.
            try
            {
                _indexWriter = new IndexWriter(_directory, new IndexWriterConfig(Constants.LuceneVersion, _analyzer));
            }
            catch
            {
                _directory.Dispose();
                _analyzer.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Adds one stored field. Text fields are tokenized by the analyzer, int fields become
        /// Int32Field, and every other field is one untokenized StringField term that matches only
        /// exactly. An empty value adds nothing.
        /// </summary>
        private void IndexSingleValue(string fieldName, object value, Document doc)
        {
            var stringValue = value.ToString();
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }

            Field field;
            // A name listed in both TextFields and IntFields is treated as text, because this set
            // is checked first.
            if (TextFields.Contains(fieldName))
            {
                field = new TextField(fieldName, stringValue, Field.Store.YES);
            }
            else if (IntFields.Contains(fieldName))
            {
                // A value that is not an integer aborts the call, but any fields already added to
                // doc for earlier parts stay there.
                if(!int.TryParse(stringValue, out var intValue))
                {
                    throw new ArgumentException($"Cannot parse '{fieldName}' as int value '{stringValue}'. skipping");
                }
                field = new Int32Field(fieldName, intValue, Field.Store.YES);
            }
            else
            {
                field = new StringField(fieldName, stringValue, Field.Store.YES);
            }

            doc.Add(field);
        }

        /// <summary>
        /// A null value becomes empty and so adds nothing. Example: with separator ';' the value
        /// "a;;b" yields "a" and "b", which adds two fields with the same name.
        /// </summary>
        public void IndexField(string fieldName, object value, Document doc)
        {
            var stringValue = value?.ToString() ?? string.Empty;
            if (MultivaluedFileds.ContainsKey(fieldName))
            {
                foreach (string subValue in MultivaluedFileds[fieldName].ParseValues(stringValue))
                {
                    this.IndexSingleValue(fieldName, subValue, doc);
                }
            }
            else
            {
                this.IndexSingleValue(fieldName, stringValue, doc);
            }
        }

        public Document CreateDocument() => new Document();

        /// <summary>
        /// The writer buffers the document, so a DirectoryReader opened on the directory sees it
        /// only after a commit.
        /// </summary>
        public void AddDocument(Document doc) => _indexWriter.AddDocument(doc);

        public void Dispose()
        {
            _indexWriter?.Dispose();
            _directory?.Dispose();
            _analyzer?.Dispose();
        }

        public class MultiValuedFieldOptions
        {
            public MultiValuedFieldOptions(char separator, Func<string, string>? preprocessSeparatedValue = null)
            {
                this.Separator = separator;
                this.PreprocessSeparatedValue = preprocessSeparatedValue;
            }

            public char Separator { get; }
            public Func<string, string>? PreprocessSeparatedValue { get; }

            public string[] ParseValues(string input)
            {
                // RemoveEmptyEntries drops the empty pieces left by adjacent or trailing
                // separators. A piece that the preprocessing function turns into an empty string
                // is still returned, and IndexSingleValue then skips it.
                var values = input.Split(this.Separator, StringSplitOptions.RemoveEmptyEntries);
                if (this.PreprocessSeparatedValue != null)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = this.PreprocessSeparatedValue(values[i]);
                    }
                }

                return values;
            }
        }
    }
}
