/*
 * Declares a contract for path queries, file and directory changes, form display and an in-memory
 * directory listing, so callers depend on the interface rather than on one implementation. The
 * path queries take displayError by reference, which lets an implementation both read it and
 * change the caller's variable. Most file operations return a bool.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CyraVio
{
    public interface IMFileIOHelper
    {
        string GetFileName(string PathName, ref bool displayError);
        string GetFileNameWithoutExtension(string PathName, ref bool displayError);
        string GetPath(string PathName, ref bool displayError);
        string GetExtension(string PathName, ref bool displayError);
        bool FileExists(string PathName);
        bool DirectorExists(string Path);
        void ShowInformationForm(string Title, string Data, bool holdFlag);
        /// <summary>
        /// Min and S are passed by reference, so an implementation can read the caller's values and
        /// also hand changed values back through them.
        /// </summary>
        void ShowDeltaTimerForm(string Title, ref Int32 Min, ref Int32 S);
        void CloseInformationForm();
        string SearchFilename(string baseName, string extensionName, string x86Extension, string x64Extension, bool forceRightOS);
        string GetSpecialFolderPathName(string specialFolderName);
        Boolean DirectoryCreate(string Path);
        bool FileCopy(string From, string To);
        bool IsReadOnly(string PathName);
        bool RemoveAttribute(string PathName, FileAttributes removeAttributes);
        bool FileDelete(string PathName);
        bool CreateLockFile(string PathName);
        bool AppendTextToLockFile(string PathName, string Text);
        bool ReadDirectoryToMemory(string Path);
        bool FileExistsInMemoryDirectory(string PathName);
    }
}
