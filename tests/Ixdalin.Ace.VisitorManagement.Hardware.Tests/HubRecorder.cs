using System.Collections.Concurrent;
using Microsoft.AspNetCore.SignalR.Client;

namespace Ixdalin.Ace.VisitorManagement.Hardware.Tests;

/// <summary>
/// A browser-side hub connection that records what the hub sends.
/// </summary>
public sealed class HubRecorder : IAsyncDisposable
{
    private readonly HubConnection _connection;
    private readonly TaskCompletionSource _done = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public HubRecorder(string url, string finalMethod, Func<int, bool> isFinalState, params string[] resultMethods)
    {
        _connection = new HubConnectionBuilder().WithUrl(url).Build();
        _connection.On<int>("stateChanged", state =>
        {
            States.Enqueue(state);
            if (isFinalState(state))
            {
                _done.TrySetResult();
            }
        });
        foreach (var method in resultMethods)
        {
            _connection.On<System.Text.Json.JsonElement>(method, value =>
            {
                Results[method] = value;
                if (method == finalMethod)
                {
                    _done.TrySetResult();
                }
            });
        }
    }

    public ConcurrentQueue<int> States { get; } = new();

    public ConcurrentDictionary<string, System.Text.Json.JsonElement> Results { get; } = new();

    public async Task RunAsync()
    {
        await _connection.StartAsync();
        await _done.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // Let the messages sent right after the awaited one arrive.
        await Task.Delay(100);
    }

    public ValueTask DisposeAsync() => _connection.DisposeAsync();
}
