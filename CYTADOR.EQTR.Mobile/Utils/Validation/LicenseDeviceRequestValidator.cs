/*
 * Checks license device request parameters with FluentValidation. The device name, license code
 * and email must be non-empty, and the email must also be a valid address.
 */
using CYTADOR.EQTR.Mobile.Network;
using FluentValidation;

namespace CYTADOR.EQTR.Mobile.Utils.Validation
{
    public class LicenseDeviceRequestValidator : AbstractValidator<LicenseDeviceRequestParams>
    {
        private LangAppStrings _localizer;
        public LicenseDeviceRequestValidator()
        {
            _localizer = LangAppStrings.Instance;

            // The messages are formatted once, in the constructor, so they keep the strings the
            // localizer returned at that moment.
            RuleFor(l => l.DeviceName).NotEmpty().WithMessage(string.Format(_localizer["LicensePutValue"], "\"Device Name\""));
            RuleFor(l => l.Code).NotEmpty().WithMessage(string.Format(_localizer["LicensePutValue"], "\"License code\""));
            RuleFor(l => l.UserEmail).NotEmpty().WithMessage(string.Format(_localizer["LicensePutValue"], "\"Email\"")).EmailAddress().WithMessage(_localizer["InvalidMailFormat"]);
        }
    }
}
