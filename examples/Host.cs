#:project ../src/Plugin/Plugin.csproj
// iikoFront's part: starts the plugin on a host terminal and restaurant; Enter stops it.
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;

// Needs two arguments, terminal name then company name; set before the plugin is built.
PluginContext.Operations = new OperationService {
    HostTerminal = new Terminal { Id = Guid.NewGuid(), Name = args[0] },
    HostRestaurant = new Restaurant { CompanyName = args[1], DepartmentId = Guid.NewGuid() }
};
var plugin = new Plugin.EntryPoint();
Console.ReadLine();
plugin.Dispose();
