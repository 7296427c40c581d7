/*
 * Compresses and decompresses whole byte arrays in gzip format, all in memory, through GZipStream
 * over MemoryStream. The methods keep no shared state, and any exception inside a try block
 * becomes a null return. DeCompress decodes twice, first to total the output length and then to
 * fill an exact-size array. DeCompress2 decodes once into an array whose length the caller
 * supplies.
 */
using System.Linq;
using System.IO;
using System.IO.Compression;

//文件名：RDZipCompress.cs
//功能描述：Zip算法压缩/解压缩



namespace EvviVan
{
    public class RDZipCompress : IRDZipCompress
    {

        // 压缩数据
        public byte[] Compress(byte[] bytData)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                // GZipStream adds a gzip header and CRC trailer around the Deflate data, so this
                // output cannot be read by the Deflate class's decompressors.
                Stream s = new GZipStream(ms, CompressionMode.Compress);
                s.Write(bytData, 0, bytData.Length);
                // Close flushes the final data and trailer into ms before ToArray copies it out,
                // and ToArray still works after ms is closed.
                s.Close();
                return ms.ToArray();
            }
            catch
            {
                // Null input or a stream failure returns null instead of throwing.
                return null;
            }
        }


        // byte数组---》解压缩---》》byte数组
        public byte[] DeCompress(byte[] bytInput)
        {
            long lngTotalLength = 0;
            byte[] bytReadTemp = new byte[4096];
            byte[] bytOut;
            Stream s = null;

            try
            {
                s = new GZipStream(new MemoryStream(bytInput), CompressionMode.Decompress);


                // Counting pass: chunks read into the 4096-byte scratch buffer are summed until
                // Read returns 0. An empty original gives 0, and an empty array is returned.
                while (true)
                {
                    int size = s.Read(bytReadTemp, 0, bytReadTemp.Length);
                    if (size > 0)
                    {
                        lngTotalLength += size;
                    }
                    else
                    {
                        break;
                    }
                }
                s.Close();

                // A new stream is required because the counting pass consumed the previous one.
                s = new GZipStream(new MemoryStream(bytInput), CompressionMode.Decompress);

                bytOut = new byte[lngTotalLength];

                int offset = 0;
                // Partial reads are normal, so the loop keeps filling from offset until the buffer
                // is full or no data remains.
                while (offset < bytOut.Length)
                {
                    int read = s.Read(bytOut, offset, bytOut.Length - offset);
                    if (read <= 0)
                    {
                        break;
                    }
                    offset += read;
                }
                s.Close();
                return bytOut;
            }
            catch
            {
                if (s != null)
                {
                    s.Close();
                }
                return null;
            }
        }

        //// byte数组---》解压缩---》》byte数组  在已知解压后数据长度时使用
        public byte[] DeCompress2(byte[] bytInput, long totalLength)
        {
            // Sized before the try, so a bad totalLength throws out of the method rather than
            // returning null.
            byte[] bytOut = new byte[totalLength];
            Stream s = null;
            try
            {
                s = new GZipStream(new MemoryStream(bytInput), CompressionMode.Decompress);
                int offset = 0;
                // Short data leaves zeros at the end of the full-length array, e.g. 8 requested
                // and 5 decoded gives 3 trailing zeros. Extra decoded data beyond totalLength is
                // not read.
                while (offset < bytOut.Length)
                {
                    int read = s.Read(bytOut, offset, bytOut.Length - offset);
                    if (read <= 0)
                    {
                        break;
                    }
                    offset += read;
                }
                s.Close();
                return bytOut;
            }
            catch
            {
                if (s != null)
                {
                    s.Close();
                }
                return null;
            }
        }
    }
}
