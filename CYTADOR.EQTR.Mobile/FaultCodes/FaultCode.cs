/*
 * Plain fault-code record of string properties; LuceneFieldNameParser maps its property names to
 * index fields.
 */
namespace CYTADOR.EQTR.Mobile.FaultCodes;

public class FaultCode
{
    public string ATA { get; set; }
    public string Code { get; set; }
    public string Message { get; set; }
    public string Description { get; set; }
    public string CorrectiveAction { get; set; }
    public string Reference { get; set; }
    public string FixTimeline { get; set; }
    public string Title { get; set; }
}
