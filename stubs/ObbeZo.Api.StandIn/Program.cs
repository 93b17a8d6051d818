// Stands in for the transit back office: starts the stand-in backend on 127.0.0.1 and keeps it running.
// Port: `--Port N` (or the environment variable Port); without it a free port is taken. The base URL is printed.
using ObbeZo.Api.StandIn;

var port = new ConfigurationBuilder().AddEnvironmentVariables().AddCommandLine(args).Build().GetValue("Port", 0);
Console.WriteLine(await StandInBackend.StartAsync(port));
await Task.Delay(Timeout.Infinite);
