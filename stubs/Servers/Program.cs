// Starts both stand-in servers by hand on loopback:
//   dotnet run --project stubs/Servers -- <username> <password> [data port] [licensing port]
using StandInServers;

var username = args.ElementAtOrDefault(0) ?? "demo";
var password = args.ElementAtOrDefault(1) ?? "demo";
var dataServer = await DataServer.StartAsync(username, password, int.Parse(args.ElementAtOrDefault(2) ?? "5080"));
var licensingServer = await LicensingServer.StartAsync(username, password, int.Parse(args.ElementAtOrDefault(3) ?? "5081"));
Console.WriteLine($"Data server: {dataServer.BaseUrl} (EQTR_API_BASE_URL)");
Console.WriteLine($"Licensing server: {licensingServer.BaseUrl} (EQTR_LICENSING_API_BASE_URL)");
await Task.Delay(Timeout.Infinite);
