/*
 * Holds a Type, a Status, twenty ranked string slots Top1 to Top20 and a RowVersion, and can copy
 * itself. The slots are separate properties, not a collection, so code that walks them must name
 * each one.
 */
using System;


namespace TALRANIA.Net.Communication
{
    public class IQP_Top20Entity : ICloneable
    {
        public string Type { get; set; }
        public string Status { get; set; }
        public string Top1 { get; set; }
        public string Top2 { get; set; }
        public string Top3 { get; set; }
        public string Top4 { get; set; }
        public string Top5 { get; set; }
        public string Top6 { get; set; }
        public string Top7 { get; set; }
        public string Top8 { get; set; }
        public string Top9 { get; set; }
        public string Top10 { get; set; }
        public string Top11 { get; set; }
        public string Top12 { get; set; }
        public string Top13 { get; set; }
        public string Top14 { get; set; }
        public string Top15 { get; set; }
        public string Top16 { get; set; }
        public string Top17 { get; set; }
        public string Top18 { get; set; }
        public string Top19 { get; set; }
        public string Top20 { get; set; }
        public long RowVersion { get; set; }


        /// <summary>
        /// Shallow copy; all properties are strings or a long, so reassigning one on the copy never
        /// alters the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
