/*
 * Registers the map from the login payload to the cached auth model that LicensingApiClient keeps.
 */
using System;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;
using AutoMapper;

namespace CYTADOR.EQTR.Mobile.Network.Api.Licensing
{
    public class LicensingDtoMapperConfiguration : IMapperConfiguration, ITransientDependency
    {
        public void Configure(IMapperConfigurationExpression expression)
        {
            expression.CreateMap<LicenseLoginResult, LicensingApiAuthModel>()
                .ForMember(x => x.AuthDateTime, opt => opt.MapFrom(y => DateTime.Now))
                .ForMember(x => x.Token, opt => opt.MapFrom(y => y.AccessToken))
                .ForMember(x => x.RefreshToken, opt => opt.MapFrom(y => y.RefreshToken))
                .ForMember(x => x.TokenLifeTime, opt => opt.MapFrom(y => TimeSpan.FromSeconds(y.ExpireInSeconds)))
                .ForMember(x => x.RefreshTokenLifeTime,
                    opt => opt.MapFrom(y => TimeSpan.FromSeconds(y.RefreshTokenExpireInSeconds)));
        }
    }
}
