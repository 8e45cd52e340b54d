namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// The role of a user.
    /// </summary>
    public enum UserRole
    {
        Unknown
    }
}
