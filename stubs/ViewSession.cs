// Stand-in for Awesome.Iiko.ViewSession, which shows the plugin's WPF views in iikoFront; WPF does not run here.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
