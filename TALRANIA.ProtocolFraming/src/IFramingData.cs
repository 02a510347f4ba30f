namespace TALRANIA.ProtocolFraming
{
    /// <summary>
    /// Marks the data of one frame, as a framer reads or writes it.
    /// </summary>
    public interface IFramingData
    {
    }
}
