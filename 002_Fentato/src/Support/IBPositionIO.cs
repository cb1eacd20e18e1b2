namespace Fentato.Support
{
    /// <summary>
    /// A native BPositionIO seen through any class that derives from it, also as a secondary base.
    /// </summary>
    public interface IBPositionIO : global::Fentato.Support.IBDataIO
    {
        /// <summary>
        /// The address of the BPositionIO part of the object, which native code expects for a
        /// BPositionIO.
        /// </summary>
        global::System.IntPtr __PointerToBPositionIO { get; }
    }
}
