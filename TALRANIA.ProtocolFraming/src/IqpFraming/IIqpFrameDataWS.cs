namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// One web-socket feed record: the message code, its fields by position, and the defaults.
    /// </summary>
    public interface IIqpFrameDataWS
    {
        string DataType { get; set; }
        void InitData(string[] dataArr);
        void Clear();
    }
}
