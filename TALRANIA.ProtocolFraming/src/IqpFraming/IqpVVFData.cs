/*
 * Fills a volume, value and frequency frame by position: type, code, volume, value and frequency.
 */
using System;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpVVFData : EventArgs, IIqpFrameDataWS
    {
        public string DataType { get; set; }
        public string Code { get; set; }
        public string Volume { get; set; }
        public string Value { get; set; }
        public string Frequency { get; set; }

        public IqpVVFData()
        {
            Clear();
        }

        public void InitData(string[] dataArr)
        {
            // Fields past the fifth set error and end the loop. Missing fields keep the "" or "0"
            // set by Clear, so a three-field frame sets only Volume and leaves Value and Frequency
            // at "0".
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
                        Volume = dataArr[i];
                        break;
                    case 3:
                        Value = dataArr[i];
                        break;
                    case 4:
                        Frequency = dataArr[i];
                        break;
                    default:
                        error = true;
                        break;
                }
                if (error) break;
            }
        }

        /// <summary>
        /// Called from the constructor, so a new object starts with no null properties before
        /// InitData runs.
        /// </summary>
        public void Clear()
        {
            DataType = "";
            Code = "";
            Volume = "0";
            Value = "0";
            Frequency = "0";
        }
    }
}
