/*
 * Holds the hits of one search. TotalCount is the number of hits before skip and take are applied,
 * so it can exceed the number of FoundDocuments.
 */
namespace IndexingModule.Searching
{
    public class IndexSearchResult
    {
        public IndexSearchResult()
        {
            FoundDocuments = Array.Empty<FoundDocument>();
        }
        public ICollection<FoundDocument> FoundDocuments { get; set; }
        public int TotalCount { get; set; }

        public static IndexSearchResult Empty()
        {
            return new IndexSearchResult()
            {
                TotalCount = 0,
                FoundDocuments = new List<FoundDocument>(),

            };
        }
    }
}
