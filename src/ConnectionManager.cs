/*
 * Checks for a newer release and whether the release server can be reached at all. GetVersion
 * reads the version XML that HTTPhelper fetches, and InternetAvailable probes a small file and
 * turns any exception into false.
 */
using System.Xml;

namespace ULRS_config
{
    public static class ConnectionManager
    {
        public static void GetVersion(out string stableVersion, out string betaVersion)
        {
            XmlDocument doc = new XmlDocument();
            // Without a resolver, external entities and DTDs named in the downloaded XML are never
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(HTTPhelper.GetVersion());
            XmlNode root = doc.DocumentElement;
            
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("bk", "urn:ulrs_version-schema");
            // If a stable or beta element is missing, SelectSingleNode returns null and reading
            // InnerXml throws.
            stableVersion = root.SelectSingleNode("./stable", nsmgr).InnerXml;
            betaVersion = root.SelectSingleNode("./beta", nsmgr).InnerXml;
            Log.WriteLine("Checked online : last stable version = "+stableVersion+" and last beta version = "+betaVersion);
        }

        public static bool InternetAvailable()
        {
            try
            {
                // Opening the stream is enough to prove the server answered; nothing is read.
                using (var client = new System.Net.WebClient())
                using (var stream = client.OpenRead("http://www.releases.example/ulrs/releases/alive.txt"))
                    return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
