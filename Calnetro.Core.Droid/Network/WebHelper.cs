/*
 * Downloads a URL's content as bytes and returns null on any failure instead of throwing, so
 * callers must treat null as a failed download.
 */
using Calnetro.Core.Network;
using System;
using System.Net;

namespace Calnetro.Core.Droid.Network
{
    public class WebHelper : IWebHelper
    {
        public byte[] DownloadBytes(string url)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    return wc.DownloadData(url);
                }
            }
            catch (Exception)
            {

            }
            return null;
        }
    }
}
