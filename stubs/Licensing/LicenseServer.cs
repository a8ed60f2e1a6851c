// Stand-in for the product's licence server (a server of the maker's that can't be had here): it
// always refuses the key it is sent, so the program stays on the demo plan.
namespace Licensing
{
    /// <summary>
    /// Sends a registration key to the licence server.
    /// </summary>
    public static class LicenseServer
    {
        /// <summary>
        /// Asks the server to accept the key; the stand-in always answers no.
        /// </summary>
        /// <param name="key">the key the user typed</param>
        /// <returns>true when the server accepted the key</returns>
        public static bool Activate(string key)
        {
            return false;
        }
    }
}
