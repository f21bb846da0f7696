namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable;

/// <summary> IPopupable interface </summary>
public interface IPopupable
{
    /// <summary> Gets or sets the message title </summary>
    public string Title { get; set; }

    /// <summary> Gets or sets the message to show </summary>
    public string Message { get; set; }
}
