namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// Store of the MI channel's data, set on MICommunication by its caller.
    /// </summary>
    public class MIDataStorage
    {
    }
}
