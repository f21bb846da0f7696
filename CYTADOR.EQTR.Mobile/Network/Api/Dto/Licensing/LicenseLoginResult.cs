/*
 * Login payload from the licensing authenticate call. LicensingDtoMapperConfiguration maps
 * AccessToken, RefreshToken and the two second counts into LicensingApiAuthModel; the two-factor
 * and password-reset members are kept as received.
 */
using System.Collections.Generic;

namespace CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;

internal class LicenseLoginResult
{
    public string? AccessToken { get; set; }

    // Encrypted Access Token
    public string? EncryptedAccessToken { get; set; }

    // Expire in (seconds)
    public int ExpireInSeconds { get; set; }

    // Person should reset password
    public bool ShouldResetPassword { get; set; }

    public string? PasswordResetCode { get; set; }

    // UserId
    public long UserId { get; set; }

    public bool RequiresTwoFactorVerification { get; set; }
    public IList<string?>? TwoFactorAuthProviders { get; set; }

    public string? TwoFactorRememberClientToken { get; set; }
    public string? ReturnUrl { get; set; }
    public string? RefreshToken { get; set; }
    /// <summary>
    /// Given in seconds, and turned into RefreshTokenLifeTime by the mapping.
    /// </summary>
    public int RefreshTokenExpireInSeconds { get; set; }
}
