using System.IO;

namespace Myapp
{
    /// <summary>
    /// Stored as one byte. Both 0x0 and 0x30 denote a regular file, so File and FileObsolete must
    /// be handled alike.
    /// </summary>
    public enum EntryType : byte
    {
        /// <summary>
        /// Regular file type
        /// </summary>
        File = 0x0,

        /// <summary>
        /// Regular file type
        /// </summary>
        FileObsolete = 0x30,

        /// <summary>
        /// Hard link
        /// </summary>
        HardLink = 0x31,

        /// <summary>
        /// Symbolic link
        /// </summary>
        SymLink = 0x32,

        /// <summary>
        /// Character device
        /// </summary>
        CharDevice = 0x33,

        /// <summary>
        /// Block device
        /// </summary>
        BlockDevice = 0x34,

        /// <summary>
        /// Directory
        /// </summary>
        Directory = 0x35,

        /// <summary>
        /// Named pipe/FIFO
        /// </summary>
        Fifo = 0x36
    }
}
