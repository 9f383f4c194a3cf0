using System;
using System.IO;
using Snippets;
#if __ANDROID__
using System.Net;
#endif


namespace TordeNo.Networking
{
    static class NetDownloadFile
    {
        public static void downloadAndWriteFile(string url)
        {
            ThreadTools.runInThreadPool(() =>
            {
                try
                {
                    downloadFile(url);
                }
                catch
                {
                }
            });
        }

        static void downloadFile( string url )
        {
            string fullURL;
            if (url.StartsWith("http://"))
                fullURL = url;
            else
                fullURL = NetThread.serverAddress + url;


            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(fullURL);
            httpWebRequest.Method = "GET";


			httpWebRequest.BeginGetResponse(delegate(IAsyncResult ar)
			{
				try
				{

					Stream receiveStream = httpWebRequest.EndGetResponse(ar).GetResponseStream();

					var ms = new MemoryStream();

					receiveStream.CopyTo(ms);

					writeDownloadedFile(ms.ToArray(),url);		            
				
				}
				catch (Exception)
				{
				}
			}, null);

        }

        static void writeDownloadedFile(byte[] data, string fileName)
        {
            if (data == null)
                return;

            //Quitar parametros de la url
            int p = fileName.LastIndexOf('/');
            if (p != -1)
            {
                string atomicFilename = fileName.Substring(p + 1);
                int q = atomicFilename.IndexOf('?');
                if (q != -1)
                    atomicFilename = atomicFilename.Substring(0, q);

                FileIO.writeLocalFile(atomicFilename, new MemoryStream(data));
            }
            else
                NetSend.debugLog(-1,String.Format("Error 1 downloading file {0}",fileName), "DEBUG_LOG");
        }
    }
}
