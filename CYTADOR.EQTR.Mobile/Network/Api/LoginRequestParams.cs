/*
 * Credentials that ApiClient.LoginAsync serializes as the JSON body of the login POST.
 */
namespace CYTADOR.EQTR.Mobile.Network.Api
{
    public class LoginRequestParams
    {
        public string UsernameOrEmail { get; set; }
        public string Password { get; set; }
    }
}
