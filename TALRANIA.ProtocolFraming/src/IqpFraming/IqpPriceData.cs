/*
 * Fills price fields from a split frame by position: type, code, open, high, low, last, change,
 * close and change percent. The same class serves both PRC and IDX frames. Values stay as the
 * strings sent, with no number parsing.
 */
using System;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpPriceData : EventArgs, IIqpFrameDataWS
    {
        public string DataType { get; set; }
        public string Code { get; set; }
        public string OpenPx { get; set; }
        public string HighPx { get; set; }
        public string LowPx { get; set; }
        public string LastPx { get; set; }
        public string ChangePx { get; set; }
        public string ClosePx { get; set; }
        public string ChangePxPercent { get; set; }

        public IqpPriceData()
        {
            Clear();
        }

        public void InitData(string[] dataArr)
        {
            // Fields past the ninth set error and end the loop, so extra trailing fields are
            // ignored. A short frame leaves the remaining properties at their Clear values. For
            // example, a six-field frame sets values up to LastPx, while ChangePx, ClosePx and
            // ChangePxPercent stay "0".
            var error = false;
            for(int i = 0; i < dataArr.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        DataType = dataArr[i];
                        break;
                    case 1:
                        Code = dataArr[i];
                        break;
                    case 2:
                        OpenPx = dataArr[i];
                        break;
                    case 3:
                        HighPx = dataArr[i];
                        break;
                    case 4:
                        LowPx = dataArr[i];
                        break;
                    case 5:
                        LastPx = dataArr[i];
                        break;
                    case 6:
                        ChangePx = dataArr[i];
                        break;
                    case 7:
                        ClosePx = dataArr[i];
                        break;
                    case 8:
                        ChangePxPercent = dataArr[i];
                        break;
                    default:
                        error = true;
                        break;
                }
                if (error) break;
            }
        }

        public void Clear()
        {
            // Text fields default to "" and price fields to "0", so properties a frame leaves out
            // hold a value rather than null.
            DataType = "";
            Code = "";
            OpenPx = "0";
            HighPx = "0";
            LowPx = "0";
            LastPx = "0";
            ChangePx = "0";
            ClosePx = "0";
            ChangePxPercent = "0";
        }
    }


}
