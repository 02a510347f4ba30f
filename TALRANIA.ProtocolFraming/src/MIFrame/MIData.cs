/*
 * Holds one frame's contents: a sequence number, a packet type and an ordered list of string
 * fields. Derived types pre-size the list through the count constructor and give names to fixed
 * indexes. MIFraming fills one instance character by character and hands out copies made with the
 * copy constructor.
 */
using System;
using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIData : IFramingData
    {
        private String _SequenceNumber = null;
        private String _PacketType = null;

        public MIData()
        {
        }
        #region Constructors
        /// <summary>
        /// Adds memberCount empty strings so that fixed-index properties can be read and assigned;
        /// a count of zero or less leaves the list empty.
        /// </summary>
        public MIData(int memberCount)
        {
            for (int i = 0; i < memberCount; i++)
            {
                _Fields.Add("");
            }
        }

        /// <summary>
        /// Copies the field strings into this instance's own list, so a later Clear or AddField on
        /// the source does not change the copy.
        /// </summary>
        public MIData(MIData source)
        {
            SequenceNumber = source.SequenceNumber;
            PacketType = source.PacketType;
            _Fields.Clear();
            for (int i = 0; i < source.Fields.Count; i++)
            {
                _Fields.Add(source.Fields[i]);
            }
        }
        #endregion

        public String SequenceNumber
        {
            get { return _SequenceNumber; }
            set { _SequenceNumber = value; }
        }

        public String PacketType
        {
            get { return _PacketType; }
            set { _PacketType = value; }
        }

        public System.Collections.ObjectModel.Collection<String> Fields
        {
            // Wraps the backing list instead of copying it, so index assignments through this
            // property change the stored fields.
            get { return new System.Collections.ObjectModel.Collection<String>(this._Fields); }
        }

        private List<String> _Fields = new List<String>();

        /// <summary>
        /// Add new Data Field, NOT REPLACE!
        /// </summary>
        /// <param name="datafield">String value of </param>
        public void AddField(String datafield)
        {
            _Fields.Add(datafield);
        }

        public int DataLength { get { return _Fields.Count; } }

        /// <summary>
        /// Sets both strings to empty rather than null and removes every field, including slots
        /// made by the count constructor, so indexed properties of derived types throw until fields
        /// are added again.
        /// </summary>
        public void Clear()
        {
            SequenceNumber = "";
            PacketType = "";
            _Fields.Clear();
        }
    }
}
