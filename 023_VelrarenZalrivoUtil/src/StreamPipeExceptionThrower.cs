namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Defines possible stream sides in a stream pipe as such:
    /// <see cref="SOURCE"/> and <see cref="TARGET"/>.
    /// </summary>
    public enum StreamPipeExceptionThrower
    {
        /// <summary>
        /// The source stream.
        /// </summary>
        SOURCE,

        /// <summary>
        /// The target stream.
        /// </summary>
        TARGET
    }
}
