/*
 * Holds the settings for a banner popup: title, message, Markdown flag, margin and a timeout that
 * defaults to zero.
 */
using System;

using Microsoft.Maui;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner
{
    public class BannerOptions
    {
        public virtual string? Title { get; set; }
        public virtual string? Message { get; set; }

        public virtual bool UseMarkdown { get; set; }

        public virtual Thickness Margin { get; set; }

        public virtual TimeSpan TimeOut { get; set; } = TimeSpan.Zero;
    }

    public class SearchPageBannerOptions : BannerOptions
    {
        /// <summary>
        /// Always returns a top margin of 90. The inherited setter still stores a value, but this
        /// getter ignores it.
        /// </summary>
        public override Thickness Margin => new Thickness(0.0, 90.0, 0.0, 0.0);
    }
}
