/*
 * Contract pairing a string getter with a boolean update, both keyed by a file path.
 */
using System.Security;
using System.Security.Cryptography;

using System.Windows.Forms;

namespace CyraVio
{
 public interface IMHidInfo
  {
    string GetHID(string FilePath);
    bool UpdateHID(string FilePath);
  }
}
