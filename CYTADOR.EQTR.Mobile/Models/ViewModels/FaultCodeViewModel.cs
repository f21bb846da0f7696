/*
 * Bindable fault code record for display. Each string property's setter goes through SetProperty,
 * which raises a change notification only when the value actually changes.
 * ViewModelsMapperConfiguration maps this type to and from FaultCode and pairs FaultCode here with
 * Code there.
 */
using Prism.Mvvm;

namespace CYTADOR.EQTR.Mobile.Models.ViewModels;

public class FaultCodeViewModel : BindableBase
{
    private string _ata;

    public string ATA
    {
        get => _ata;
        set => SetProperty(ref _ata, value);
    }

    private string _faultCode;

    public string FaultCode
    {
        get => _faultCode;
        set => SetProperty(ref _faultCode, value);
    }

    private string _message;

    public string Message
    {
        get => _message;
        set => SetProperty(ref _message, value);
    }

    private string _description;

    public string Description
    {
        get => _description;
        set => SetProperty(ref _description, value);
    }

    private string _correctiveAction;

    public string CorrectiveAction
    {
        get => _correctiveAction;
        set => SetProperty(ref _correctiveAction, value);
    }

    private string _reference;

    public string Reference
    {
        get => _reference;
        set => SetProperty(ref _reference, value);
    }

    private string _fixTimeline;

    public string FixTimeline
    {
        get => _fixTimeline;
        set => SetProperty(ref _fixTimeline, value);
    }

    private string _title;

    /// <summary>
    /// This Title is settable and raises notifications; the type derives from BindableBase
    /// directly, not from ViewModelBase.
    /// </summary>
    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }   
}
