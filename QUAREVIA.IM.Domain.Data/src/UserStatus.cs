namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Whether a contact can be reached.
    /// </summary>
    public enum UserStatus
    {
        Available,
        Unavailable
    }
}
