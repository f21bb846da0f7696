/*
 * Registers AutoMapper maps in both directions between the fault code and licensing view models
 * and their FaultCode and LicenseDeviceRequestParams counterparts. Members with matching names map
 * automatically.
 */
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.FaultCodes;
using CYTADOR.EQTR.Mobile.Network;
using AutoMapper;

namespace CYTADOR.EQTR.Mobile.Models.ViewModels;

public class ViewModelsMapperConfiguration : IMapperConfiguration, ITransientDependency
{
    public void Configure(IMapperConfigurationExpression expression)
    {
        expression.CreateMap<FaultCodeViewModel, FaultCode>()
            .ForMember(x => x.Code, opt => opt.MapFrom(src => src.FaultCode));

        expression.CreateMap<FaultCode, FaultCodeViewModel>()
            .ForMember(x => x.FaultCode, opt => opt.MapFrom(src => src.Code));

        expression.CreateMap<LicenseDeviceParamsViewModel, LicenseDeviceRequestParams>()
            .ForMember(x => x.UUID, opt => opt.Ignore());

        expression.CreateMap<LicenseDeviceRequestParams, LicenseDeviceParamsViewModel>()
            .ForMember(x => x.DeviceNameErrorMessage, opt => opt.Ignore())
            .ForMember(x => x.UserEmailErrorMessage, opt => opt.Ignore())
            .ForMember(x => x.CodeErrorMessage, opt => opt.Ignore());
    }
}
