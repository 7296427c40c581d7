/*
 * Contract pairing a parameterless boolean check with a library-name query that returns an int and
 * a two-dimensional array.
 */
using System.Windows.Forms;

namespace CyraVio
{
    public interface IMHDDetect
    {
        bool DetectHPTDC8Device();
        int GetTDCInformation(string libName, out int[,] intArray);
    }
}
