namespace QUAREVIA.Framework.Domain.DataContract
{
    /// <summary>
    /// An object that writes itself to a bit archive and reads itself back.
    /// </summary>
    public interface IArchiveSerializable
    {
        void Serialize(IBitWriter archive);

        void Deserialize(IBitReader archive);
    }
}
