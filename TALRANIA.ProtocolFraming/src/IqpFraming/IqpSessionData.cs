/*
 * Reads a session event frame: field 0 is kept as the type, field 1 is skipped, and field 2 is
 * stored as Message after FormatData. A fourth field ends parsing.
 */
using System;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpSessionData : EventArgs, IIqpFrameDataWS
    {
        public string DataType { get; set; }
        public string Message { get; set; }
        public IqpSessionData()
        {
            Clear();
        }

        public void InitData(string[] dataArr)
        {
            var error = false;
            for (int i = 0; i < dataArr.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        DataType = dataArr[i];
                        break;
                    case 2:
                        Message = FormatData(dataArr[i]);
                        break;
                    case 1:
                        break;
                    default:
                        error = true;
                        break;
                }
                if (error) break;
            }
        }

        /// <summary>
        /// Text with an underscore has each "_" turned into a space and is then upper-cased using
        /// the current culture, so "pre_open" becomes "PRE OPEN". Text without an underscore, such
        /// as "Open", is returned unchanged, case included.
        /// </summary>
        private string FormatData(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            if(input.Contains("_"))
                return input.Replace("_"," ").ToUpper();

            return input;
        }

        public void Clear()
        {
            DataType = "";
            Message = "";
        }
    }
}
