using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Snippets
{
    //! Fetches a URL's bytes over HTTP.
    public static class DownloadHelper
    {
        static readonly HttpClient client = new HttpClient();

        //! The body of the answer, or null if the request failed.
        public static async Task<byte[]> GET(string url)
        {
            try
            {
                return await client.GetByteArrayAsync(url);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
