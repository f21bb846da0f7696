/*
 * Adds no mappings to the shared AutoMapper configuration, because Configure returns at once.
 */
using CYTADOR.EQTR.DependencyInjection;
using AutoMapper;

namespace CYTADOR.EQTR.Mobile.DataMapper;

public class CoreMapperConfiguration: IMapperConfiguration, ITransientDependency
{
    public void Configure(IMapperConfigurationExpression expression)
    {
        return;
    }
}
