/*
 * Initialize has an empty body, so calling it does nothing.
 */
namespace Plugin.NewPay
{
    public static class PluginContext
    {
        public static void Initialize()
        {
        }
    }
}
