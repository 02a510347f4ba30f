/*
 * Holds a board-type code with its display name and can copy itself.
 */
using System;

namespace TALRANIA.Net.Communication
{
    public class StockBoardTypeEntity : ICloneable
    {
        public string Code { get; set; }
        public string Name { get; set; }

        public StockBoardTypeEntity()
        {
            Code = "";
            Name = "";
        }

        public StockBoardTypeEntity(string code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// Both members are immutable strings, so this copy is independent of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
