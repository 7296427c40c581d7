/*
 * Contract of two parameterless queries, each returning a bool.
 */
using System.Windows.Forms;

namespace CyraVio
{
    public interface IMOsInfo
    {
        bool IsRunningOnWin64();
        bool IsProcessX64();
    }
}
