/*
 * Contract with one method that takes a command-line string and returns a bool.
 */
using System.Windows.Forms;

namespace CyraVio
{
    public interface IMMFCHelper
    {
        bool MySendCommand(string CommandLine);
    }
}
