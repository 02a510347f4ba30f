using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// A quote update: (field id, value) pairs in frame order, with the field ids of
    /// EnumQuoteFieldIdCode. Each field "id=value" is split at its first '='.
    /// </summary>
    public class QuoteFrameData : IqpFrameData
    {
        public QuoteFrameData(IList<string> fields = null) : base("QUO", 0)
        {
            QuoteData = new List<QuoteUnitData>();
            for (int i = 0; fields != null && i < fields.Count; i++)
            {
                string[] pair = fields[i].Split(new[] { '=' }, 2);
                QuoteData.Add(new QuoteUnitData { FieldId = pair[0], FieldValue = pair.Length > 1 ? pair[1] : "" });
            }
        }

        public List<QuoteUnitData> QuoteData { get; private set; }
    }

    /// <summary>
    /// One field of a quote frame: its decimal field id and its value, both as text.
    /// </summary>
    public class QuoteUnitData
    {
        public string FieldId { get; set; }
        public string FieldValue { get; set; }
    }
}
