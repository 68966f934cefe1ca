namespace Velraren.Zalrivo.Model
{
    #region Enumerations

    /// <summary>
    /// There are no comments for SystemMessageLevel in the schema.
    /// </summary>
    public enum SystemMessageLevel
    {
        /// <summary>
        /// There are no comments for Message in the schema.
        /// </summary>
        Message = 1,

        /// <summary>
        /// There are no comments for Warning in the schema.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// There are no comments for Error in the schema.
        /// </summary>
        Error = 3
    }

    #endregion Enumerations
}
