/*
 * Declares a generic object-mapping contract and a hook that contributes AutoMapper configuration.
 */
using AutoMapper;

namespace CYTADOR.EQTR.Mobile.DataMapper;

public interface IDataMapper
{
    TDes Map<TSource, TDes>(TSource source);

    TDes Map<TDes>(object source);
}

public interface IMapperConfiguration
{
    void Configure(IMapperConfigurationExpression expression);
}
