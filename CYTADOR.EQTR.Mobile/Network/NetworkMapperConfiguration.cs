/*
 * Registers the AutoMapper maps that LicensingService uses to turn licensing API results into its
 * own models.
 */
using CYTADOR.EQTR.Mobile.DataMapper;

using AutoMapper;

using CYTADOR.EQTR.DependencyInjection;

namespace CYTADOR.EQTR.Mobile.Network
{
    public class NetworkMapperConfiguration : IMapperConfiguration, ITransientDependency
    {
        public void Configure(IMapperConfigurationExpression expression)
        {
            // Message is renamed to ErrorMessage explicitly, while the two license-info maps below
            // rely solely on matching property names.
            expression.CreateMap<Api.Dto.Licensing.ValidateLicenseResult, LicenseValidationResult>()
                .ForMember(dest => dest.ErrorMessage, opt => opt.MapFrom(src => src.Message))
                .ForMember(dest => dest.IsValid, opt => opt.MapFrom(src => src.IsValid));

            expression.CreateMap<Api.Dto.Licensing.LicenseDeviceResult, DeviceLicenseInfo>();
            expression.CreateMap<Api.Dto.Licensing.DeviceLicenseInfoResult, DeviceLicenseInfo>();
        }
    }
}
