/*
 * Builds one AutoMapper mapper from every injected IMapperConfiguration and exposes it through two
 * Map overloads. The constructor feeds all configurations into a single MapperConfiguration, so
 * their maps share one expression, and then validates the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYTADOR.EQTR.DependencyInjection;
using AutoMapper;

namespace CYTADOR.EQTR.Mobile.DataMapper
{
    public class DataMapper : IDataMapper, ITransientDependency
    {
        private readonly IMapper _mapper;

        public DataMapper(IEnumerable<IMapperConfiguration> mapperConfigurations)
        {
            _mapper = new Mapper(Config(mapperConfigurations));
            // A failed validation is caught here, so construction still succeeds with the mapper
            // already built.
            try
            {
                _mapper.ConfigurationProvider.AssertConfigurationIsValid();
            }
            catch (Exception e)
            {
                Debugger.Break();
            }
        }

        public TDes Map<TSource, TDes>(TSource source) => _mapper.Map<TSource, TDes>(source);

        public TDes Map<TDes>(object source) => _mapper.Map<TDes>(source);

        /// <summary>
        /// Each configuration's Configure runs in turn against the same expression while the
        /// MapperConfiguration is being built.
        /// </summary>
        private IConfigurationProvider Config(IEnumerable<IMapperConfiguration> mapperConfigurations)
        {
            return new MapperConfiguration(exp =>
            {
                foreach (var mapperConfiguration in mapperConfigurations)
                {
                    mapperConfiguration.Configure(exp);
                }
            });
        }
    }
}
