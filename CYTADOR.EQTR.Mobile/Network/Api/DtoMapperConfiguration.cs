/*
 * Configures AutoMapper to turn a login reply into the cached ApiAuthModel, stamped with the local
 * time of mapping so that ApiClient can age the token.
 */
using AutoMapper;
using CYTADOR.EQTR.DependencyInjection;

namespace CYTADOR.EQTR.Mobile.Network.Api
{
    public class DtoMapperConfiguration : CYTADOR.EQTR.Mobile.DataMapper.IMapperConfiguration, ITransientDependency
    {
        public void Configure(IMapperConfigurationExpression expression)
        {
            // Seconds become TimeSpans: ExpireInSeconds 3600 gives a TokenLifeTime of one hour.
            expression.CreateMap<LoginResult, ApiAuthModel>()
                .ForMember(x => x.AuthDateTime, opt => opt.MapFrom(y => DateTime.Now))
                .ForMember(x => x.Token, opt => opt.MapFrom(y => y.Token))
                .ForMember(x => x.RefreshToken, opt => opt.MapFrom(y => y.RefreshToken))
                .ForMember(x => x.TokenLifeTime, opt => opt.MapFrom(y => TimeSpan.FromSeconds(y.ExpireInSeconds)))
                .ForMember(x => x.RefreshTokenLifeTime, opt => opt.MapFrom(y => TimeSpan.FromSeconds(y.RefreshTokenExpireInSeconds)));
        }
    }
}
