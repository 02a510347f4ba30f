/*
 * Holds one top-20 ranking as 22 text fields under the frame code "T20". Each is reached through a
 * property bound to one slot of the base Fields list; a property reads or writes only its own slot
 * and does no conversion.
 */
using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// One top-20 ranking, with the fields of an IQP_Top20Entity as text: the ranking's
    /// one-character Type, its Status and the stock codes Top1..Top20 (tops the frame lacks are "").
    /// </summary>
    public class Top20FrameData : IqpFrameData
    {
        /// <summary>
        /// The 22 slots are Type at 0, Status at 1, then twenty stock codes. Changing this count
        /// without shifting the property indices would misalign every Top property.
        /// </summary>
        public Top20FrameData(IList<string> fields = null) : base("T20", 22, fields)
        { }

        public string Type { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
        public string Status { get { return Fields[(int)1]; } set { Fields[(int)1] = value; } }
        /// <summary>
        /// TopN sits at slot N+1, so Top1 reads slot 2 and Top20 reads slot 21, the last of the 22;
        /// the stock at rank k is Fields[k + 1].
        /// </summary>
        public string Top1 { get { return Fields[(int)2]; } set { Fields[(int)2] = value; } }
        public string Top2 { get { return Fields[(int)3]; } set { Fields[(int)3] = value; } }
        public string Top3 { get { return Fields[(int)4]; } set { Fields[(int)4] = value; } }
        public string Top4 { get { return Fields[(int)5]; } set { Fields[(int)5] = value; } }
        public string Top5 { get { return Fields[(int)6]; } set { Fields[(int)6] = value; } }
        public string Top6 { get { return Fields[(int)7]; } set { Fields[(int)7] = value; } }
        public string Top7 { get { return Fields[(int)8]; } set { Fields[(int)8] = value; } }
        public string Top8 { get { return Fields[(int)9]; } set { Fields[(int)9] = value; } }
        public string Top9 { get { return Fields[(int)10]; } set { Fields[(int)10] = value; } }
        public string Top10 { get { return Fields[(int)11]; } set { Fields[(int)11] = value; } }
        public string Top11 { get { return Fields[(int)12]; } set { Fields[(int)12] = value; } }
        public string Top12 { get { return Fields[(int)13]; } set { Fields[(int)13] = value; } }
        public string Top13 { get { return Fields[(int)14]; } set { Fields[(int)14] = value; } }
        public string Top14 { get { return Fields[(int)15]; } set { Fields[(int)15] = value; } }
        public string Top15 { get { return Fields[(int)16]; } set { Fields[(int)16] = value; } }
        public string Top16 { get { return Fields[(int)17]; } set { Fields[(int)17] = value; } }
        public string Top17 { get { return Fields[(int)18]; } set { Fields[(int)18] = value; } }
        public string Top18 { get { return Fields[(int)19]; } set { Fields[(int)19] = value; } }
        public string Top19 { get { return Fields[(int)20]; } set { Fields[(int)20] = value; } }
        /// <summary>
        /// Top20 uses slot 21, the final slot, so any field added after it needs the count in the
        /// constructor raised to match.
        /// </summary>
        public string Top20 { get { return Fields[(int)21]; } set { Fields[(int)21] = value; } }
    }
}
