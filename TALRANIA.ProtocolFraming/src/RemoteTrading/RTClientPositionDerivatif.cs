/*
 * Names the 32 string fields of a frame whose packet type is the numeric value of
 * EnumRemoteTradingFrame.ClientPositionDeriv, laid out as slots 0 to 31. The parameterless
 * constructor passes that count and frame kind to the RTData base. The copy constructor copies a
 * source, replaces its packet type with the enum value formatted in invariant culture, and then
 * calls AssertFieldCount with the same 32. Each property reads and writes one slot through the
 * base Fields.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTClientPositionDerivatif : RTData
    {
        public RTClientPositionDerivatif(RTData source)
            : base(source)
        {
            // The cast to int makes the packet type the enum's numeric value in digits rather than
            // its name.
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientPositionDeriv, System.Globalization.CultureInfo.InvariantCulture);
            // It is called after the copy, so the 32 it is given applies to the fields just taken
            // from source; 32 is one more than the highest slot, 31.
            AssertFieldCount(32);
        }
        public RTClientPositionDerivatif() : base(32, EnumRemoteTradingFrame.ClientPositionDeriv)
        {
        }

        /// <summary>
        /// Slot 0 of 32; the properties run in slot order down to SPID at 31.
        /// </summary>
        public String Date
        {
            get { return Fields[0]; }
            set { Fields[0] = value; }
        }

        public String ClientId
        {
            get { return Fields[1]; }
            set { Fields[1] = value; }
        }

        public String ClientName
        {
            get { return Fields[2]; }
            set { Fields[2] = value; }
        }

        public String Currency
        {
            get { return Fields[3]; }
            set { Fields[3] = value; }
        }

        /// <summary>
        /// Cash and Collateral are slots 4 and 5; like every slot they are held as text, with no
        /// parsing here.
        /// </summary>
        public String Cash
        {
            get { return Fields[4]; }
            set { Fields[4] = value; }
        }

        public String Collateral
        {
            get { return Fields[5]; }
            set { Fields[5] = value; }
        }

        /// <summary>
        /// strLong and strShort at slots 6 and 7 come just before OpenLong and OpenShort at 8 and
        /// 9.
        /// </summary>
        public String strLong
        {
            get { return Fields[6]; }
            set { Fields[6] = value; }
        }

        public String strShort
        {
            get { return Fields[7]; }
            set { Fields[7] = value; }
        }

        public String OpenLong
        {
            get { return Fields[8]; }
            set { Fields[8] = value; }
        }

        public String OpenShort
        {
            get { return Fields[9]; }
            set { Fields[9] = value; }
        }

        public String NetCash
        {
            get { return Fields[10]; }
            set { Fields[10] = value; }
        }

        /// <summary>
        /// Slots 11 to 13 hold three ratio strings, stored as given.
        /// </summary>
        public String MarginRatio
        {
            get { return Fields[11]; }
            set { Fields[11] = value; }
        }

        public String CurrentRatio
        {
            get { return Fields[12]; }
            set { Fields[12] = value; }
        }

        public String PotentialRatio
        {
            get { return Fields[13]; }
            set { Fields[13] = value; }
        }

        /// <summary>
        /// TopUp and ForceSell at 14 and 15 are followed by their ratios at 16 and 17; TopUpValue
        /// and ForceLQValue come later, at 25 and 26.
        /// </summary>
        public String TopUp
        {
            get { return Fields[14]; }
            set { Fields[14] = value; }
        }

        public String ForceSell
        {
            get { return Fields[15]; }
            set { Fields[15] = value; }
        }


        public String TopUpRatio
        {
            get { return Fields[16]; }
            set { Fields[16] = value; }
        }

        public String ForceSellRatio
        {
            get { return Fields[17]; }
            set { Fields[17] = value; }
        }

        /// <summary>
        /// Fee and OpenFee are slots 18 and 19, and NeedCollateral follows at 20.
        /// </summary>
        public String Fee
        {
            get { return Fields[18]; }
            set { Fields[18] = value; }
        }

        public String OpenFee
        {
            get { return Fields[19]; }
            set { Fields[19] = value; }
        }

        public String NeedCollateral
        {
            get { return Fields[20]; }
            set { Fields[20] = value; }
        }

        /// <summary>
        /// Realized and Unrealized are slots 21 and 22, followed by Position and OpenPosition at 23
        /// and 24.
        /// </summary>
        public String Realized
        {
            get { return Fields[21]; }
            set { Fields[21] = value; }
        }

        public String Unrealized
        {
            get { return Fields[22]; }
            set { Fields[22] = value; }
        }

        public String Position
        {
            get { return Fields[23]; }
            set { Fields[23] = value; }
        }

        public String OpenPosition
        {
            get { return Fields[24]; }
            set { Fields[24] = value; }
        }

        public String TopUpValue
        {
            get { return Fields[25]; }
            set { Fields[25] = value; }
        }

        public String ForceLQValue
        {
            get { return Fields[26]; }
            set { Fields[26] = value; }
        }

        /// <summary>
        /// NetCollateral, NetPosition and Remaining fill slots 27 to 29.
        /// </summary>
        public String NetCollateral
        {
            get { return Fields[27]; }
            set { Fields[27] = value; }
        }

        public String NetPosition
        {
            get { return Fields[28]; }
            set { Fields[28] = value; }
        }

        public String Remaining
        {
            get { return Fields[29]; }
            set { Fields[29] = value; }
        }

        /// <summary>
        /// OfficeID and SPID close the layout at slots 30 and 31; a new field also needs both 32s
        /// in the constructors raised to match.
        /// </summary>
        public String OfficeID
        {
            get { return Fields[30]; }
            set { Fields[30] = value; }
        }

        public String SPID
        {
            get { return Fields[31]; }
            set { Fields[31] = value; }
        }
    }
}
