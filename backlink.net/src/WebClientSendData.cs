/*
 * Downloads a fixed URL as raw bytes, asking the server for gzip, treats those bytes as a gzip
 * stream and unpacks them, then returns the result decoded as code page 936 text.
 */
using System.Linq;
using System.Text;
using System.Net;
using System.IO.Compression;
using System.IO;
using backlink.net.Package;
namespace backlink.net
{
    public class WebClientSendData
    {
        public IPackage GetPackage { get; set; }
        public string send()
        {
            var wc = new WebClient();
            wc.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip");
            var url = @"http://www.googe.cn";
            var data = wc.DownloadData(url);
            var old = new MemoryStream(data);
            var nMs = new MemoryStream();
            int count = 0;
            //解压缩
            var gzip = new GZipStream(old, CompressionMode.Decompress);

            var buf = new byte[1024];
            // Read returns 0 only at the end of the decompressed data, so the loop copies all of
            // it in chunks of up to 1024 bytes. Bytes that are not gzip data make it throw
            // instead.
            while ((count = gzip.Read(buf, 0, buf.Length)) > 0)
            {
                nMs.Write(buf, 0, count);
            }

            data = nMs.ToArray();
            // The decompressed bytes, not the downloaded ones, are what gets decoded and returned.
            var str = Encoding.GetEncoding(936).GetString(data);
            return str;
        }
    }
}
