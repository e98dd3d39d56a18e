// Stand-in for the Access Management System (AMS) on the message broker: see AmsResponder.cs.
// Start: dotnet run --project stubs/AmsResponder [-- rabbitmq://127.0.0.1/ [USER PASSWORD]]
// (default guest/guest on this machine's RabbitMQ); runs until Ctrl+C or SIGTERM.
using Stubs.AmsResponder;

var address = new Uri(args.Length > 0 ? args[0] : "rabbitmq://127.0.0.1/");
var username = args.Length > 2 ? args[1] : "guest";
var password = args.Length > 2 ? args[2] : "guest";

var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();

await using var responder = new AmsResponder(address, username, password, log: Console.WriteLine);
await responder.StartAsync();
Console.WriteLine($"AMS responder listening on {address} (no licence installed: licence requests are refused)");
await stop.Task;
