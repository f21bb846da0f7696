/*
 * Checks the fault-code searcher against a small index from TestApp.WriteFaultCodeIndex. Each
 * entry stores its code, a Title, an HTML-wrapped Message and the plain message in a separate
 * searchable field. All tests read this one folder, so the three entries are the whole corpus
 * every search can return.
 */
using CYTADOR.EQTR.Mobile.FaultCodes;
using CYTADOR.EQTR.Mobile.FaultCodes.Search;

namespace CYTADOR.EQTR.Mobile.Tests;

public class FaultCodeSearchTests
{
    private readonly string _index = TestApp.WriteFaultCodeIndex(
        ("2821F001", "Fuel pump low pressure", "FUEL PUMP LOW PRESSURE"),
        ("3242B010", "Brake temperature high", "BRAKE TEMP HIGH"),
        ("2842Q005", "Quantity disagree", "FUEL QTY DISAGREE"));

    private readonly IFaultCodeSearcher _searcher = TestApp.Get<IFaultCodeSearcher>();

    [Fact]
    public void Search_by_exact_code_maps_the_hit_to_a_FaultCode()
    {
        var faultCode = Assert.Single(_searcher.Search(_index, "3242B010"));

        Assert.Equal("Brake temperature high", faultCode.Title);
        Assert.Equal("<div><span>BRAKE TEMP HIGH</span></div>", faultCode.Message);
        // Exact-code lookup is case-sensitive: the lowercase spelling of an existing code finds
        // nothing.
        Assert.Empty(_searcher.Search(_index, "3242b010"));
    }

    [Fact]
    public void Search_by_predicate()
    {
        var found = _searcher.Search(_index, f => f.Code.StartsWith("28"));

        Assert.Equal(new[] { "2821F001", "2842Q005" }, found.Select(f => f.Code).Order());
    }

    [Fact]
    public void LookupSearch_matches_words_across_fields_and_searches_Message_through_its_search_field()
    {
        // Message is matched through its plain searchable field, so "qty" finds the quantity entry
        // even though Message itself holds HTML.
        var byMessage = _searcher.LookupSearch(_index, new PerFieldLookupQueryBuilder(new[] { nameof(FaultCode.Message) }, "qty"));
        // Words are matched across the listed fields: "brake" hits a Title and "2821" a Code. The
        // expected pair shows that the lone "a" does not pull in the third entry.
        var acrossFields = _searcher.LookupSearch(_index, new PerFieldLookupQueryBuilder(new[] { nameof(FaultCode.Title), nameof(FaultCode.Code) }, "a brake 2821"));

        Assert.Equal("2842Q005", Assert.Single(byMessage).Code);
        Assert.Equal(new[] { "2821F001", "3242B010" }, acrossFields.Select(f => f.Code).Order());
    }
}
