// Stand-in for the licensing server, which always refuses: its sign-in gives a token for the
// credentials it was started with, and it grants, validates and describes no licence.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace StandInServers
{
    public class LicensingServer : StandInServer
    {
        private LicensingServer(string username, string password) : base(username, password)
        {
        }

        public static async Task<LicensingServer> StartAsync(string username, string password, int port = 0)
        {
            var server = new LicensingServer(username, password);
            await server.StartAsync(port, "/api/");
            return server;
        }

        protected override void Map(WebApplication app)
        {
            app.MapPost("/api/TokenAuth/Authenticate", (LoginRequest login) =>
                login.UserNameOrEmailAddress == Username && login.Password == Password
                    ? Results.Json(new { Success = true, Result = new { AccessToken = IssueToken(), ExpireInSeconds = 3600, RefreshToken = IssueToken(), RefreshTokenExpireInSeconds = 86400 } })
                    : Error("Invalid user name or password."));

            app.MapPost("/api/services/app/Licensing/LicenseDevice", (HttpRequest request) =>
                IsAuthorized(request) ? Error("The licence code was refused.") : Unauthorized());

            app.MapPost("/api/services/app/Licensing/ValidateDeviceLicense", (HttpRequest request, string uuid) =>
                IsAuthorized(request) ? Results.Json(new { Success = true, Result = new { IsValid = false, Message = $"No licence is granted to device '{uuid}'." } }) : Unauthorized());

            app.MapGet("/api/services/app/Licensing/GetDeviceLicenseInfo", (HttpRequest request, string uuid) =>
                IsAuthorized(request) ? Error($"No licence is granted to device '{uuid}'.") : Unauthorized());
        }

        private static IResult Error(string message) => Results.Json(new { Success = false, Error = new { Message = message } });

        private static IResult Unauthorized() =>
            Results.Json(new { Success = false, UnAuthorizedRequest = true, Error = new { Message = "The request has no valid bearer token." } }, statusCode: StatusCodes.Status401Unauthorized);

        private record LoginRequest(string UserNameOrEmailAddress, string Password);
    }
}
