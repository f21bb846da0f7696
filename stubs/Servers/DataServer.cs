// Small working replacement for the fault-code data server: login with the credentials it was
// started with, the newest data version it holds, and each version's Lucene index as a zip, built
// with the project's own Indexer from faultcodes.json.
using System.IO.Compression;
using System.Text.Json;
using System.Text.RegularExpressions;
using IndexingModule.Indexing;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace StandInServers
{
    public class DataServer : StandInServer
    {
        private readonly Dictionary<string, byte[]> _indexZips;

        private DataServer(string username, string password, Dictionary<string, List<Dictionary<string, string>>> versions)
            : base(username, password)
        {
            _indexZips = versions.ToDictionary(v => v.Key, v => BuildIndexZip(v.Value));
        }

        public IReadOnlyCollection<string> Versions => _indexZips.Keys;

        public string LatestVersion => _indexZips.Keys.Max(StringComparer.Ordinal)!;

        public static async Task<DataServer> StartAsync(string username, string password, int port = 0)
        {
            var data = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "faultcodes.json"));
            var server = new DataServer(username, password, JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(data)!);
            await server.StartAsync(port, "/");
            return server;
        }

        protected override void Map(WebApplication app)
        {
            app.MapPost("/Authorization/Login", (LoginRequest login) =>
                login.UsernameOrEmail == Username && login.Password == Password
                    ? Results.Json(new { Success = true, StatusCode = 200, Result = new { Token = IssueToken(), RefreshToken = IssueToken(), ExpireInSeconds = 3600, RefreshTokenExpireInSeconds = 86400 } })
                    : Error(StatusCodes.Status200OK, "Invalid user name or password."));

            app.MapGet("/api/QueueManagement/GetDataVersion", (HttpRequest request) =>
                IsAuthorized(request) ? Results.Json(new { Success = true, StatusCode = 200, Result = LatestVersion }) : Unauthorized());

            app.MapGet("/api/QueueManagement/GetLatestData", (HttpRequest request, string version) =>
                !IsAuthorized(request) ? Unauthorized()
                : _indexZips.TryGetValue(version, out var zip) ? Results.File(zip, "application/zip", $"{version}.zip")
                : Error(StatusCodes.Status404NotFound, $"Data version '{version}' does not exist."));
        }

        private static IResult Unauthorized() => Error(StatusCodes.Status401Unauthorized, "The request has no valid bearer token.");

        private static IResult Error(int statusCode, string message) =>
            Results.Json(new { Success = false, StatusCode = statusCode, Error = new { ErrorCode = statusCode, Message = message } }, statusCode: statusCode);

        /// <summary>
        /// Writes the fault codes into a Lucene index and zips it; the message is also indexed as
        /// plain text under ZENSAREX_SEARCH_MESSAGE, the field that searches use for it.
        /// </summary>
        private static byte[] BuildIndexZip(List<Dictionary<string, string>> faultCodes)
        {
            var folder = Path.Combine(Path.GetTempPath(), "eqtr-index-" + Guid.NewGuid().ToString("N"));
            using (var indexer = new Indexer(folder))
            {
                indexer.TextFields.UnionWith(new[] { "ATA", "FaultCode", "Title", "Description", "CorrectiveAction", "ZENSAREX_SEARCH_MESSAGE" });
                foreach (var faultCode in faultCodes)
                {
                    var doc = indexer.CreateDocument();
                    foreach (var field in faultCode)
                    {
                        indexer.IndexField(field.Key, field.Value, doc);
                    }

                    indexer.IndexField("ZENSAREX_SEARCH_MESSAGE", Regex.Replace(faultCode["Message"], "<[^>]+>", " "), doc);
                    indexer.AddDocument(doc);
                }
            }

            using var zip = new MemoryStream();
            ZipFile.CreateFromDirectory(folder, zip);
            Directory.Delete(folder, true);
            return zip.ToArray();
        }

        private record LoginRequest(string UsernameOrEmail, string Password);
    }
}
