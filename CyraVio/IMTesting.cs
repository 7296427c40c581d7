/*
 * Declares checks that test a string against numeric forms, checks that test a double for NaN or
 * infinity, and a count of application instances.
 */
using System;

namespace CyraVio
{
    public interface IMTesting
    {
        bool IsStringAnyValidNumber(string s);
        bool IsStringIntegerNumber(string s);
        bool IsStringHexNumber(string s);
        bool IsStringFloatNumber(string s);
        bool IsNAN(Double val);
        bool IsInfinity(Double val);
        bool IsPositiveInfinity(Double val);
        bool IsNevativeInfinity(Double val);
        bool IsNANorInfinity(Double val);
        int CountApplicationInstances();
    }

}
