using System.Configuration;
using Licensing;

namespace Paravit
{
    /// <summary>
    /// The plans a licence can give: the demo plan until a key has been accepted.
    /// </summary>
    public enum LicensePlan
    {
        Demo,
        Full
    }

    /// <summary>
    /// The product's pages, read from the program's settings file.
    /// </summary>
    public class ProductData
    {
        public string pd_about_url { get; set; }
        public string pd_support_url { get; set; }
        public string pd_buyurl { get; set; }
        public string pd_helpurl { get; set; }

        /// <summary>
        /// Reads the four addresses from the appSettings of the settings file.
        /// </summary>
        public static ProductData Load()
        {
            return new ProductData
            {
                pd_about_url = ConfigurationManager.AppSettings["pd_about_url"],
                pd_support_url = ConfigurationManager.AppSettings["pd_support_url"],
                pd_buyurl = ConfigurationManager.AppSettings["pd_buyurl"],
                pd_helpurl = ConfigurationManager.AppSettings["pd_helpurl"]
            };
        }
    }

    /// <summary>
    /// The program's licence: the plan it runs on.
    /// </summary>
    public class LicenseData
    {
        /// <summary>
        /// The current plan; the demo plan unless the licence server has accepted a key.
        /// </summary>
        public LicensePlan Plan { get; private set; } = LicensePlan.Demo;

        /// <summary>
        /// Sends the key to the licence server; the plan changes only when the server accepts it.
        /// </summary>
        /// <param name="key">the registration key</param>
        /// <returns>true when the key was accepted</returns>
        public bool Register(string key)
        {
            if (LicenseServer.Activate(key))
            {
                Plan = LicensePlan.Full;
            }
            return Plan == LicensePlan.Full;
        }
    }
}
