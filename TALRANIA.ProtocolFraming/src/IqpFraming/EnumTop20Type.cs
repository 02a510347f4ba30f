namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// The top-20 rankings; each value is the character that stands for the ranking on the wire.
    /// </summary>
    public enum EnumTop20Type
    {
        ByVolume = 'A',
        ByValue = 'B',
        ByFrequency = 'C',
        ByGainUp = 'D',
        ByGainDn = 'E',
        ByGainUpPct = 'F',
        ByGainDnPct = 'G'
    }
}
