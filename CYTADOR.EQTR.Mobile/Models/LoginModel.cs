/*
 * Holds a user name or email address and a password as settable strings.
 */
using CYTADOR.EQTR.DependencyInjection;

namespace CYTADOR.EQTR.Mobile.Models;

public class LoginModel
{
    public string UserNameOrEmailAddress { get; set; }

    public string Password { get; set; }
}
