/*
 * Login reply payload read from the envelope's Result, then mapped into ApiAuthModel with its
 * seconds converted to TimeSpans.
 */
namespace CYTADOR.EQTR.Mobile.Network.Api
{
    public class LoginResult
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public int ExpireInSeconds { get; set; }
        public int RefreshTokenExpireInSeconds { get; set; }
    }
}
