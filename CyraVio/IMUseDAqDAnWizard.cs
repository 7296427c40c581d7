/*
 * Contract with a single parameterless method that returns a bool.
 */
using System.Windows.Forms;

namespace CyraVio
{
    public interface IMUseDAqDAnWizard
    {
        bool ShowWizard();
    }
}
