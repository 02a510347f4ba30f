/*
 * Fills a trade frame by position: type, stamp, code, price, lot, change and change percent.
 * Fields beyond the seventh end parsing, and values stay as the strings sent.
 */
using System;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpTradeData : EventArgs, IIqpFrameDataWS
    {
        public string DataType { get; set; }
        public string Stamp { get; set; }
        public string Code { get; set; }
        public string Price { get; set; }
        public string Lot { get; set; }
        public string Change { get; set; }
        public string ChangePct { get; set; }

        public IqpTradeData()
        {
            Clear();
        }
        public void InitData(string[] dataArr)
        {
            var error = false;
            // A short frame leaves the remaining properties at their Clear values; a five-field
            // frame sets values up to Lot and keeps Change and ChangePct at "0".
            for (int i = 0; i < dataArr.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        DataType = dataArr[i];
                        break;
                    case 1:
                        Stamp = dataArr[i];
                        break;
                    case 2:
                        Code = dataArr[i];
                        break;
                    case 3:
                        Price = dataArr[i];
                        break;
                    case 4:
                        Lot = dataArr[i];
                        break;
                    case 5:
                        Change = dataArr[i];
                        break;
                    case 6:
                        ChangePct = dataArr[i];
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
            // Stamp and Code default to "", while price, lot and change default to "0", so values
            // a frame leaves out read as these rather than null.
            DataType = "";
            Stamp = "";
            Code = "";
            Price = "0";
            Lot = "0";
            Change = "0";
            ChangePct = "0";
        }
    }
}
