/*
 * AnyNode is 7, the OR of file 1, symlink 2 and directory 4.
 */
using System;

namespace Fentato.Storage
{
    [Flags]
    public enum NodeFlavor : uint
    {
        FileNode = 1,
        SymlinkNode = 2,
        DirectoryNode = 4,
        AnyNode = 7,
    }
}
