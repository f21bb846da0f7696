// Shared part of the two stand-in servers: a web app on 127.0.0.1 that keeps the credentials it
// was started with, the bearer tokens it gave out and the paths it was asked for.
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;

namespace StandInServers
{
    public abstract class StandInServer : IAsyncDisposable
    {
        private readonly ConcurrentDictionary<string, bool> _tokens = new();
        private WebApplication _app = null!;

        protected StandInServer(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }
        public string Password { get; }
        public string BaseUrl { get; private set; } = "";

        /// <summary>The paths and queries of the requests received, in order.</summary>
        public ConcurrentQueue<string> Requests { get; } = new();

        protected async Task StartAsync(int port, string basePath)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            _app = builder.Build();
            _app.Use((context, next) =>
            {
                Requests.Enqueue(context.Request.Path + context.Request.QueryString);
                return next(context);
            });
            Map(_app);
            await _app.StartAsync();
            var address = _app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
            BaseUrl = address + basePath;
        }

        protected abstract void Map(WebApplication app);

        protected string IssueToken()
        {
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = true;
            return token;
        }

        protected bool IsAuthorized(HttpRequest request) =>
            request.Headers.Authorization.ToString() is var header && header.StartsWith("Bearer ") && _tokens.ContainsKey(header["Bearer ".Length..]);

        public async ValueTask DisposeAsync() => await _app.DisposeAsync();
    }
}
