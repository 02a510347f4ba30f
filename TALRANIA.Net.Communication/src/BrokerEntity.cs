/*
 * Holds a broker's code, name and type, plus three counters hidden from property grids. Update
 * overwrites every field from another instance, CompareTo orders brokers by code, and Clone makes
 * a shallow copy.
 */
using System;
using System.ComponentModel;

namespace TALRANIA.Net.Communication
{
    public class BrokerEntity : ICloneable, IComparable<BrokerEntity>
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Combined label, e.g. code "01" and name "X" give "01 - X"; a null part is concatenated
        /// as empty.
        /// </summary>
        public string Code_Name { get { return Code + " - " + Name; } }

        [Browsable(false)]
        public long VersionRevision { get; set; }

        [Browsable(false)]
        public long RowCount { get; set; }

        [Browsable(false)]
        public long RowVersion { get; set; }

        public BrokerEntity()
        {
            this.Code = "";
            this.Name = "";
            this.Type = "";
            VersionRevision = 0;
            RowCount = 0;
            RowVersion = 0;
        }

        public void Update(BrokerEntity data)
        {
            this.Code = data.Code;
            this.Name = data.Name;
            this.Type = data.Type;
            this.RowCount = data.RowCount;
            this.VersionRevision = data.VersionRevision;
            this.RowVersion = data.RowVersion;
        }

        /// <summary>
        /// A null other sorts before any broker; otherwise culture-sensitive string order on Code,
        /// which throws if this instance's Code is null.
        /// </summary>
        public int CompareTo(BrokerEntity other)
        {
            if (other == null)
            {
                return 1;
            }
            return this.Code.CompareTo(other.Code);
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
