namespace Fentato
{
    /// <summary>
    /// Where Log sends its lines.
    /// </summary>
    public interface Logging
    {
        void WriteLine(string line);

        /// <summary>
        /// Returns once every line given so far has been written out.
        /// </summary>
        void Flush();
    }
}
