using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// One frame of the IQP socket feed: its three-letter kind and its '|'-separated text fields,
    /// as IqpProtocolFraming writes and reads them.
    /// </summary>
    public abstract class IqpFrameData : IFramingData
    {
        private readonly List<string> _fields = new List<string>();

        /// <summary>
        /// Pre-fills fieldCount empty fields, then takes as many of them as source holds; fields
        /// past fieldCount are left to the subclass.
        /// </summary>
        protected IqpFrameData(string kind, int fieldCount, IList<string> source = null)
        {
            Kind = kind;
            for (int i = 0; i < fieldCount; i++)
            {
                _fields.Add(source != null && i < source.Count ? source[i] : "");
            }
        }

        public string Kind { get; private set; }

        public IList<string> Fields
        {
            get { return _fields; }
        }
    }
}
