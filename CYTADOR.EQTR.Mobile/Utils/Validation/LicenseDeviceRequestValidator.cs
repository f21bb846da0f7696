using CYTADOR.EQTR.Mobile.Network;
using FluentValidation;

namespace CYTADOR.EQTR.Mobile.Utils.Validation
{
    public class LicenseDeviceRequestValidator : AbstractValidator<LicenseDeviceRequestParams>
    {
        private LangAppStrings _;
        public LicenseDeviceRequestValidator()
        {
            // Messages are built once here from the current texts, so a validator created before a
            // language change keeps the old wording.
            _ = LangAppStrings.Instance;

            RuleFor(l => l.DeviceName).NotEmpty().WithMessage(string.Format(_["LicensePutValue"], "\"Device Name\""));
            RuleFor(l => l.Code).NotEmpty().WithMessage(string.Format(_["LicensePutValue"], "\"License code\""));
            RuleFor(l => l.UserEmail).NotEmpty().WithMessage(string.Format(_["LicensePutValue"], "\"Email\"")).EmailAddress().WithMessage(_["InvalidMailFormat"]);
        }
    }
}
