using System;
using System.Threading.Tasks;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner;

/// <summary> IBanner interface, popup banner </summary>
public interface IBanner : IPopupable, IAsyncDisposable
{
    /// <summary> Gets the awaitable Task displaying the banner. </summary>
    /// <returns> A Task promise that will be completed when user either confirms or pushes the cancel button. </returns>
    public Task Show();
}
