/*
 * Exercises the Indexer and Searcher directly. WriteIndex builds an index where Title is a text
 * field, Count an int field and Tags a comma-split multivalued field, while Code and Note are
 * plain values. The tests read it back through GetAllDocs, Search and GetFileds. Each call gets a
 * fresh folder from TestApp.NewFolder, so no two tests share an index.
 */
using IndexingModule.Indexing;
using IndexingModule.Searching;

namespace CYTADOR.EQTR.Mobile.Tests;

public class IndexingModuleTests
{
    private static string WriteIndex(params (string Title, string Code)[] docs)
    {
        var folder = TestApp.NewFolder();
        using var indexer = new Indexer(folder);
        indexer.TextFields.Add("Title");
        indexer.IntFields.Add("Count");
        // Each comma-separated part is trimmed. The sample "fuel, pump,,left" reads back as
        // "fuel,pump,left", so the empty part between the two commas is dropped.
        indexer.MultivaluedFileds["Tags"] = new Indexer.MultiValuedFieldOptions(',', v => v.Trim());
        foreach (var (title, code) in docs)
        {
            var doc = indexer.CreateDocument();
            indexer.IndexField("Title", title, doc);
            indexer.IndexField("Code", code, doc);
            indexer.IndexField("Count", 7, doc);
            indexer.IndexField("Tags", "fuel, pump,,left", doc);
            // A null Note is passed to the indexer, yet GetFileds later lists no Note field, so a
            // null value leaves no field in the index.
            indexer.IndexField("Note", null!, doc);
            indexer.AddDocument(doc);
        }

        return folder;
    }

    [Fact]
    public void Indexer_writes_text_int_exact_and_split_multivalued_fields()
    {
        var folder = WriteIndex(("Fuel Pump Low", "28-21"));
        var doc = new Searcher().GetAllDocs(folder).FoundDocuments.Single();

        Assert.Equal("Fuel Pump Low", doc["Title"]);
        Assert.Equal("28-21", doc["Code"]);
        Assert.Equal(1, new Searcher().Search(folder, new[] { ("Title", "low") }).TotalCount);
        // The int field written as 7 reads back as the string "7" from the document.
        Assert.Equal("7", doc["Count"]);
        Assert.Equal("fuel,pump,left", doc["Tags"]);
    }

    [Fact]
    public void Indexer_rejects_a_bad_int_value()
    {
        using var indexer = new Indexer(TestApp.NewFolder());
        indexer.IntFields.Add("Count");

        // IndexField on an int field throws ArgumentException for text that is not a number, and
        // it does so before AddDocument is ever reached.
        Assert.Throws<ArgumentException>(() => indexer.IndexField("Count", "seven", indexer.CreateDocument()));
    }

    [Fact]
    public void Searcher_finds_all_documents_and_the_field_names()
    {
        var folder = WriteIndex(("Fuel pump", "A1"), ("Brake temperature", "B2"));

        Assert.Equal(2, new Searcher().GetAllDocs(folder).TotalCount);
        // The names are sorted so the check does not depend on the order GetFileds returns. Note
        // is absent because its only value was null.
        Assert.Equal(new[] { "Code", "Count", "Tags", "Title" }, new Searcher().GetFileds(folder).Order());
    }

    [Fact]
    public void Searcher_matches_text_fields_by_contained_text_ignoring_case_and_skips_unknown_fields()
    {
        var folder = WriteIndex(("Fuel PUMP low", "A1"), ("Brake temperature", "B2"), ("Fuel quantity", "C3"));

        // Title matching is a case-insensitive contains, so "uEl" hits both titles containing
        // "Fuel". The unknown field adds nothing to the query, and on its own it matches no
        // document at all.
        var result = new Searcher().Search(folder, new[] { ("Title", "uEl"), ("Unknown", "brake") });

        Assert.Equal(new[] { "A1", "C3" }, result.FoundDocuments.Select(d => d["Code"]!).Order());
        Assert.Equal(0, new Searcher().Search(folder, new[] { ("Unknown", "brake") }).TotalCount);
    }

    [Fact]
    public void Searcher_pages_with_skip_and_take_while_TotalCount_counts_every_hit()
    {
        var folder = WriteIndex(("fuel a", "A1"), ("fuel b", "B2"), ("fuel c", "C3"));

        // Three documents match. Skip 1 and take 1 return a single document, while TotalCount
        // still reports all three hits.
        var result = new Searcher().Search(folder, new[] { ("Title", "fuel") }, skip: 1, take: 1);

        Assert.Equal(3, result.TotalCount);
        Assert.Single(result.FoundDocuments);
    }

    [Fact]
    public void Searcher_gives_an_empty_result_for_a_missing_folder_or_an_empty_index()
    {
        // A folder that was never written and an index with no documents both give empty results
        // instead of an exception.
        foreach (var folder in new[] { TestApp.NewFolder(), WriteIndex() })
        {
            Assert.Empty(new Searcher().GetAllDocs(folder).FoundDocuments);
            Assert.Equal(0, new Searcher().Search(folder, new[] { ("Title", "fuel") }).TotalCount);
        }
    }
}
