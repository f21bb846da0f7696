/*
 * Cached login state; the token counts as valid until AuthDateTime plus TokenLifeTime, which
 * LicensingApiClient checks before logging in again.
 */
using System;

namespace CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;

public class LicensingApiAuthModel
{
    public string Token { get; set; }
    public string RefreshToken { get; set; }
    public TimeSpan TokenLifeTime { get; set; }
    public TimeSpan RefreshTokenLifeTime { get; set; }
    public DateTime AuthDateTime { get; set; }
}
