/*
 * Compresses and decompresses whole byte arrays as raw Deflate data, all in memory, through
 * DeflateStream over MemoryStream. The methods share no state, and each reports any exception
 * inside its try block as a null return. DeCompress decodes the input twice, once to count bytes
 * and once to fill an array of exactly that size. DeCompress2 decodes once into an array sized by
 * the caller.
 */
using System.Linq;
using System.IO;
using System.IO.Compression;

//文件名：RDDeflateCompress.cs
//功能描述：Deflate算法压缩/解压缩



namespace EvviVan
{
    public class RDDeflateCompress : IRDDeflateCompress
    {

        // 压缩数据
        public byte[] Compress(byte[] bytData)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                Stream s = new DeflateStream(ms, CompressionMode.Compress);
                s.Write(bytData, 0, bytData.Length);
                // Closing the DeflateStream flushes its last block and closes ms, and ToArray
                // still works on a closed MemoryStream, so Close must come first or trailing
                // compressed bytes would be missing.
                s.Close();
                return ms.ToArray();
            }
            catch
            {
                // Null input or any stream error lands here, so callers must test for null.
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
                s = new DeflateStream(new MemoryStream(bytInput), CompressionMode.Decompress);


                // First pass only measures: decoded chunks, such as 4096, 4096 and 1808 for 10000
                // bytes, are summed until Read returns 0.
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

                // The first stream is used up, so a fresh stream over the same input is needed for
                // the second pass.
                s = new DeflateStream(new MemoryStream(bytInput), CompressionMode.Decompress);

                // A length larger than an array can hold throws here, and the caller gets null.
                bytOut = new byte[lngTotalLength];

                int offset = 0;
                // Read may return fewer bytes than asked, so offset advances until the array is
                // full or the stream ends.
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
            // This is allocated before the try, so a negative or oversized totalLength throws to
            // the caller instead of returning null.
            byte[] bytOut = new byte[totalLength];
            Stream s = null;
            try
            {
                s = new DeflateStream(new MemoryStream(bytInput), CompressionMode.Decompress);
                int offset = 0;
                // If decoding ends early, the tail stays zero: totalLength 10 with 6 decoded bytes
                // gives 6 data bytes and 4 zeros. Longer data is cut to totalLength bytes.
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
