namespace Fentato.Support
{
    /// <summary>
    /// A native BDataIO seen through any class that derives from it, also as a secondary base.
    /// </summary>
    public interface IBDataIO : global::System.IDisposable
    {
        /// <summary>
        /// This is the raw native object pointer the wrapper uses.
        /// </summary>
        global::System.IntPtr __Instance { get; }

        /// <summary>
        /// The address of the BDataIO part of the object, which native code expects for a BDataIO.
        /// </summary>
        global::System.IntPtr __PointerToBDataIO { get; }
    }
}
