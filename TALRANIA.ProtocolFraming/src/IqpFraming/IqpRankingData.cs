/*
 * Holds a top-20 ranking frame. Field 0 is the type and field 1 the ranking type. Field 2 packs up
 * to twenty codes separated by ";", which are spread over Top1 to Top20 in order. Top1 to Top20
 * can only be set inside this class, so after construction they change only through InitData and
 * Clear. Fields after the third end parsing.
 */
using System;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpRankingData : EventArgs, IIqpFrameDataWS
    {
        public string DataType { get; set; }
        public string RankingType { get; set; }
        public string Top1 { get; private set; } = "";
        public string Top2 { get; private set; } = "";
        public string Top3 { get; private set; } = "";
        public string Top4 { get; private set; } = "";
        public string Top5 { get; private set; } = "";
        public string Top6 { get; private set; } = "";
        public string Top7 { get; private set; } = "";
        public string Top8 { get; private set; } = "";
        public string Top9 { get; private set; } = "";
        public string Top10 { get; private set; } = "";
        public string Top11 { get; private set; } = "";
        public string Top12 { get; private set; } = "";
        public string Top13 { get; private set; } = "";
        public string Top14 { get; private set; } = "";
        public string Top15 { get; private set; } = "";
        public string Top16 { get; private set; } = "";
        public string Top17 { get; private set; } = "";
        public string Top18 { get; private set; } = "";
        public string Top19 { get; private set; } = "";
        public string Top20 { get; private set; } = "";

        public IqpRankingData()
        {
            Clear();
        }

        public void InitData(string[] dataArr)
        {
            var error = false;
            // A frame with only two fields leaves every TopN at "". A fourth field sets error and
            // stops the loop without touching the values already read.
            for (int i = 0; i < dataArr.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        DataType = dataArr[i];
                        break;
                    case 1:
                        RankingType = dataArr[i];
                        break;
                    case 2:
                        // "A;B;C" sets Top1 to "A", Top2 to "B", Top3 to "C" and Top4 to Top20 to
                        // "", because GetValue returns "" past the end. A twenty-first entry or
                        // any later one is dropped. An empty field splits into one empty item, so
                        // Top1 is "" as well.
                        var items = dataArr[i].Split(new[] { ";" }, StringSplitOptions.None);
                        Top1 = GetValue(items, 0);
                        Top2 = GetValue(items, 1);
                        Top3 = GetValue(items, 2);
                        Top4 = GetValue(items, 3);
                        Top5 = GetValue(items, 4);
                        Top6 = GetValue(items, 5);
                        Top7 = GetValue(items, 6);
                        Top8 = GetValue(items, 7);
                        Top9 = GetValue(items, 8);
                        Top10 = GetValue(items, 9);
                        Top11 = GetValue(items, 10);
                        Top12 = GetValue(items, 11);
                        Top13 = GetValue(items, 12);
                        Top14 = GetValue(items, 13);
                        Top15 = GetValue(items, 14);
                        Top16 = GetValue(items, 15);
                        Top17 = GetValue(items, 16);
                        Top18 = GetValue(items, 17);
                        Top19 = GetValue(items, 18);
                        Top20 = GetValue(items, 19);
                        break;
                    default:
                        error = true;
                        break;
                }
                if (error) break;
            }
        }

        /// <summary>
        /// Returns "" instead of throwing for an index at or past the end. Negative indexes are not
        /// checked; every call here passes 0 to 19.
        /// </summary>
        private static string GetValue(string[] list, int index)
        {
            if (index >= list.Length) return "";
            return list[index];
        }

        public void Clear()
        {
            DataType = "";
            RankingType = "";
            Top1 = Top2 = Top3 = Top4 = Top5 = Top6 = Top7 = Top8 = Top9 = Top10 = "";
            Top11 = Top12 = Top13 = Top14 = Top15 = Top16 = Top17 = Top18 = Top19 = Top20 = "";
        }

        /// <summary>
        /// Named values for RankingType. InitData copies field 1 as sent and does not check it
        /// against this list.
        /// </summary>
        public struct IqpRankingType
        {
            public const string ByVolume = "ByVolume";
            public const string ByValue = "ByValue";
            public const string ByFrequency = "ByFrequency";
            public const string ByGainUp = "ByGainUp";
            public const string ByGainUpPct = "ByGainUpPct";
            public const string ByGainDn = "ByGainDn";
            public const string ByGainDnPct = "ByGainDnPct";
        }
    }
}
