// Stand-in for iikoFront's plugin API: only what the plugin calls; the console is iikoFront's log.
using System;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static readonly FrontLog Log = new FrontLog();

        public static OperationService Operations { get; set; }
    }

    public sealed class FrontLog
    {
        public void Info(string message)
        {
            Console.WriteLine("INFO " + message);
        }

        public void Warn(string message)
        {
            Console.WriteLine("WARN " + message);
        }

        public void Error(string message, Exception exception)
        {
            Console.WriteLine("ERROR " + message + " " + exception?.GetType().Name + ": " + exception?.Message);
        }
    }

    public sealed class OperationService
    {
        public Terminal HostTerminal { get; set; }
        public Restaurant HostRestaurant { get; set; }

        public Terminal GetHostTerminal() => HostTerminal;

        public Restaurant GetHostRestaurant() => HostRestaurant;
    }
}

namespace Resto.Front.Api.Data.Organization
{
    public sealed class Terminal
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public sealed class Restaurant
    {
        public string CompanyName { get; set; }
        public Guid DepartmentId { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Attributes.JetBrains
{
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
