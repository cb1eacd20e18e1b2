/*
 * A disposable interface over a native list, with int-returning methods to step through entries or
 * refs, rewind and count, and two raw native pointers.
 */
namespace Fentato.Storage
{
    public interface IBEntryList : global::System.IDisposable
    {
        int GetNextEntry(global::Fentato.Storage.BEntry entry, bool traverse = false);

        int GetNextRef(global::Fentato.Storage.EntryRef @ref);

        int Rewind();

        int CountEntries();

        global::System.IntPtr __Instance { get; }

        global::System.IntPtr __PointerToBEntryList { get; }
    }
}
