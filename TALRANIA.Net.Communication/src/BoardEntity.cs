/*
 * Holds a board's code, name and type, with empty strings by default, plus a row version; Clone
 * returns a shallow field-by-field copy.
 */
using System;
using System.ComponentModel;

namespace TALRANIA.Net.Communication
{
    public class BoardEntity : ICloneable
    {
        /// <summary>
        /// A public field hidden from property grids; neither constructor sets it, so it starts at
        /// 0.
        /// </summary>
        [Browsable(false)]
        public long RowVersion;

        public string Code { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }

        public BoardEntity()
        {
            this.Code = "";
            this.Name = "";
            this.Type = "";
        }

        public BoardEntity(string code, string name, string type)
        {
            this.Code = code;
            this.Name = name;
            this.Type = type;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
