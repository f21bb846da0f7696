/*
 * Navigation parameter keys, each string equal to its own field name.
 */
namespace CYTADOR.EQTR.Mobile.Models.Prism;

public static class NavParamName
{
    public static string FaultCodeData = nameof(FaultCodeData);

    public static string Callback = nameof(Callback);
}
