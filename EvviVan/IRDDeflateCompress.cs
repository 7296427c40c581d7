//文件名：IRDDeflatCompress.cs
//功能描述：Defalt算法压缩解压

namespace EvviVan
{
    /// <summary>
    /// Contract for raw Deflate compression of whole byte arrays, with decompression that either
    /// measures the output or is told its length.
    /// </summary>
    public interface IRDDeflateCompress
    {
        // 压缩数据
        byte[] Compress(byte[] bytData);
        // byte数组---》解压缩---》》byte数组
        byte[] DeCompress(byte[] bytInput);
        // byte数组---》解压缩---》》byte数组  在已知解压后数据长度时使用
        byte[] DeCompress2(byte[] bytInput, long DeCompressLength);
    }

}
