/*
 * Fetches text over HTTP GET from the release server: the current version XML, or any file such as
 * a firmware hex. Both methods read the whole response body into a string and return it.
 */
using System;
using System.IO;
using System.Net;

namespace ULRS_config
{
    public class HTTPhelper
    {
        public static string GetVersion()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://www.releases.example/ulrs/releases/current.xml");
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";
            request.UserAgent = "ULRS Configurator 1.00";
            // Errors from GetResponse, such as a failed connection or an error status, are not
            // caught and reach the caller.
            using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream()))
            {
            
                string result = sr.ReadToEnd();
                sr.Close();
                request.GetResponse().Close();
                return result;
            }
            

        }

        /// <summary>
        /// The body is returned as text, which works for the Intel hex files downloaded this way.
        /// </summary>
        public static string DownloadFile(Uri url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.AbsoluteUri);
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";
            request.UserAgent = "ULRS Configurator 1.00";

            using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream()))
            {

                string result = sr.ReadToEnd();
                sr.Close();
                request.GetResponse().Close();
                return result;
            }
        }
    }
}
