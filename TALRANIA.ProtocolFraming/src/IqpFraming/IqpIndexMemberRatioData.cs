/*
 * Fills an index-member ratio frame. Field 0 is the type and field 1 the index code. Each later
 * field is one member written as "code;ratio;ratioIHSG", and members are added to RatioList in
 * arrival order.
 */
using System;
using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpIndexMemberRatioData : EventArgs,IIqpFrameDataWS
    {
        public string DataType { get; set; }
        public string IndexCode { get; set; }
        public List<RatioData> RatioList { get; set; }
        public IqpIndexMemberRatioData()
        {
            Clear();
        }

        public void InitData(string[] dataArr)
        {
            for (int i = 0; i < dataArr.Length; i++)
            {
                if (i == 0)
                {
                    DataType = dataArr[i];
                }
                else if (i == 1)
                {
                    IndexCode = dataArr[i];
                }
                else
                {
                    // "ABC;1.2;0.3" gives Code "ABC", Ratio "1.2" and RatioIHSG "0.3", and parts
                    // past the third are ignored. A missing part leaves that property null,
                    // because RatioData sets no defaults. An empty field still adds an entry with
                    // Code "".
                    var rawData = dataArr[i].Split(new[] { ";" }, StringSplitOptions.None);
                    if (rawData.Length == 0) break;

                    var item = new RatioData();
                    for (int j = 0; j < rawData.Length; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                item.Code = rawData[j];
                                break;
                            case 1:
                                item.Ratio = rawData[j];
                                break;
                            case 2:
                                item.RatioIHSG = rawData[j];
                                break;
                        }
                    }
                    // Only Clear resets RatioList, so calling InitData again on the same object
                    // appends to the earlier entries.
                    RatioList.Add(item);
                }
            }
        }

        public void Clear()
        {
            DataType = "";
            IndexCode = "";
            RatioList = new List<RatioData>();
        }

        public class RatioData
        {
            public string Code { get; set; }
            public string Ratio { get; set; }
            public string RatioIHSG { get; set; }
        }
    }



}
