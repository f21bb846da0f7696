/*
 * Async API calls that log in, download fault-code data as a stream and read its version, each
 * cancellable.
 */
using System.IO;

namespace CYTADOR.EQTR.Mobile.Network.Api;

public interface IApiClient
{
    Task<ApiAuthModel> LoginAsync(LoginRequestParams input, CancellationToken cancellationToken = default);

    Task<Stream> GetFaultCodesDataAsync(GetFaultCodesDataRequestParams input, CancellationToken cancellationToken = default);

    Task<string> GetFaultCodesDataVersionAsync(CancellationToken cancellationToken = default);
}
