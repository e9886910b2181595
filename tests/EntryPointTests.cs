/*
 * Checks the entry point's start and stop through console output, which is where the stub log
 * writes. StartAndStop runs an EntryPoint around a given restaurant, logs a Serilog error while it
 * lives, and requires the stop line to come last. The tests then check that start logged its
 * warning, or that with a null restaurant it logged a NullReferenceException instead.
 */
using System;
using System.IO;
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;
using Serilog;
using Xunit;

namespace Tests
{
    public sealed class EntryPointTests
    {
        private static string StartAndStop(Restaurant restaurant)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            PluginContext.Operations = new OperationService { HostTerminal = new Terminal(), HostRestaurant = restaurant };
            using (new Plugin.EntryPoint()) {
                Log.Error(new InvalidOperationException("boom"), "Payment failed");
            }
            Assert.EndsWith("INFO Plugin stopped." + Environment.NewLine, output.ToString());
            return output.ToString();
        }

        [Fact]
        public void StartLogsAndStopFlushes()
        {
            var log = StartAndStop(new Restaurant { CompanyName = "Cafe" });

            Assert.Contains("WARN Start project:\"iiko-fps\"", log);
            Assert.Contains("ERROR Payment failed InvalidOperationException: boom", log);
        }

        [Fact]
        public void StartErrorIsLoggedAndStopStillRuns()
        {
            // A null restaurant must make start fail, yet the run must still reach the stop line.
            var log = StartAndStop(null);

            Assert.Contains("NullReferenceException", log);
            Assert.DoesNotContain("Start project", log);
        }
    }
}
