/*
 * Contract for a profile addressed by section and entry: an initializer, a path-name setter and
 * getter, int, string and byte-array getters and setters, and boolean checks on a section or
 * section-entry pair.
 */
using System;

namespace DalriRo
{
    public interface IXMLConfig
    {
        bool InitializeXMLProfile();
        void SetXMLProfileName(string pathName);
        string GetXMLProfileName();

        /// <summary>
        /// Int and string getters take a fallback value, while the binary getter takes none.
        /// </summary>
        int GetXMLProfileInt(string Section, string Entry, int defaultValue);
        string GetXMLProfileString(string Section, string Entry, string defaultValue);
        void SetXMLProfileInt(string Section, string Entry, int Value);
        void SetXMLProfileString(string Section, string Entry, string Value);
        void SetXMLProfileBinary(string Section, string Entry, Byte[] Value);
        Byte[] GetXMLProfileBinary(string Section, string Entry);

        bool VerifyXMLProfileSection(string Section);
        bool VerifyXMLProfileEntry(string Section, string Entry);
    }
}
