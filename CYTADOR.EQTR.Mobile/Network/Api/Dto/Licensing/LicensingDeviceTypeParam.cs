namespace CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;
