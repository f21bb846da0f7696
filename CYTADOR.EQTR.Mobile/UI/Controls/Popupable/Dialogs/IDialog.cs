using System.Threading.Tasks;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs;

/// <summary> IPopupDialog interface, popup dialog. </summary>
public interface IDialog : IPopupable
{
    /// <summary> Gets the awaitable Task displaying the popup. </summary>
    /// <returns> A Task promise that will be completed when user either confirms or pushes the cancel button. </returns>
    public Task<bool> Show();
}
