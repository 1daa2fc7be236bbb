namespace IxveTor.Classes
{
    /// <summary>
    /// Addresses of the publisher's web services, built from the PORTAL_URL environment variable
    /// (default "https://portal.publisher.example/" when it is unset or empty), which must end
    /// with "/". Each address is built again on every read.
    /// </summary>
    public static class AppWebServices
    {
        static string PortalUrl
        {
            get
            {
                string portalUrl = System.Environment.GetEnvironmentVariable("PORTAL_URL");
                return string.IsNullOrEmpty(portalUrl) ? "https://portal.publisher.example/" : portalUrl;
            }
        }

        /// <summary>
        /// Profile lookup (login) service; the request JSON goes in the q_json form field.
        /// </summary>
        public static string Service
        {
            get { return PortalUrl + "service/"; }
        }

        /// <summary>
        /// Token request of the book download: answers Id and AccessToken.
        /// </summary>
        public static string Login
        {
            get { return PortalUrl + "api/token"; }
        }

        /// <summary>
        /// Asset list of a book, asked with the bearer token: answers Count and Result.
        /// </summary>
        public static string Assets
        {
            get { return PortalUrl + "api/assets"; }
        }
    }
}
