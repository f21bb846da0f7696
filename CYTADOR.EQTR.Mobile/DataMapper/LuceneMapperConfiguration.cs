/*
 * Teaches AutoMapper to turn a Lucene search hit (FoundDocument) into a FaultCode. Configure
 * receives the shared configuration expression and adds one map. In that map, each listed
 * FaultCode property is read through the hit's indexer, keyed by the field name that
 * LuceneFieldNameParser derives from that property's name.
 */
using CYTADOR.EQTR.Mobile.FaultCodes;
using CYTADOR.EQTR.Mobile.FaultCodes.DataAccessors.Lucene;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.DependencyInjection;
using AutoMapper;
using IndexingModule.Searching;

namespace CYTADOR.EQTR.Mobile.DataMapper;

public class LuceneMapperConfiguration : IMapperConfiguration, ITransientDependency
{
    public void Configure(IMapperConfigurationExpression expression)
    {
        // Every ForMember below follows one pattern. nameof yields the property name, for example
        // "ATA", the parser turns it into the index field name, and the hit's indexer supplies the
        // value. Because the key comes from nameof, renaming a FaultCode property changes which
        // field is looked up, so the stored index field names must still match. FaultCode members
        // not listed here fall back to AutoMapper's default name matching.
        expression.CreateMap<FoundDocument, FaultCode>()
            .ForMember(
                dest => dest.ATA,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.ATA))]
                )
            )
            .ForMember(
                dest => dest.Code,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.Code))]
                )
            )
            .ForMember(
                dest => dest.Message,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.Message))]
                )
            )
            .ForMember(
                dest => dest.Description,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.Description))]
                )
            )
            .ForMember(
                dest => dest.CorrectiveAction,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.CorrectiveAction))]
                )
            )
            .ForMember(
                dest => dest.Reference,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.Reference))]
                )
            )
            .ForMember(
                dest => dest.FixTimeline,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.FixTimeline))]
                )
            )
            .ForMember(
                dest => dest.Title,
                opt => opt.MapFrom(
                    src => src[LuceneFieldNameParser.GetLuceneFieldNameOrEmptyString(nameof(FaultCode.Title))]
                )
            );
    }
}
