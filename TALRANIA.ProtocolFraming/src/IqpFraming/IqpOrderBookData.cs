/*
 * Parses an order book frame whose fields come in this order: DataType, Code, Type, bids, offers,
 * IEP and IEV. Bids and offers arrive as one field each, and ParsePriceData expands each into a
 * list of price levels. Fields after the seventh stop the loop and are ignored.
 */
using System;
using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpOrderBookData : EventArgs, IIqpFrameDataWS
    {
        public string DataType { get; set; }
        public string Code { get; set; }
        public string Type { get; set; }
        public List<PriceData> BidData { get; set; }
        public List<PriceData> OfferData { get; set; }
        public string IEP { get; set; }
        public string IEV { get; set; }

        public IqpOrderBookData()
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
                    case 1:
                        Code = dataArr[i];
                        break;
                    case 2:
                        Type = dataArr[i];
                        break;
                    case 3:
                        ParsePriceData(dataArr[i], BidData);
                        break;
                    case 4:
                        ParsePriceData(dataArr[i], OfferData);
                        break;
                    case 5:
                        IEP = dataArr[i];
                        // Only this exact text is replaced with "0"; any other value, including an
                        // empty field, is kept as sent.
                        if (IEP == "2147483647")
                            IEP = "0";
                        break;
                    case 6:
                        IEV = dataArr[i];
                        break;
                    default:
                        error = true;
                        break;
                }
                if (error) break;
            }
        }

        /// <summary>
        /// Adds levels to the list passed in without clearing it, so repeated InitData calls
        /// accumulate. "10;500;3|11;200;1" adds two levels in that order. Empty entries, such as
        /// the one after a trailing "|", are skipped, entries with fewer than three parts are
        /// dropped, and parts past the third are ignored.
        /// </summary>
        private void ParsePriceData(string rawData, List<PriceData> priceList)
        {
            if (string.IsNullOrEmpty(rawData)) return;

            var dataArr = rawData.Split(new[] { "|" }, StringSplitOptions.None);
            foreach(var data in dataArr)
            {
                if (string.IsNullOrEmpty(data)) continue;
                var rawArr = data.Split(new[] { ";" }, StringSplitOptions.None);
                if(rawArr.Length >= 3)
                {
                    priceList.Add(new PriceData { 
                        Price = rawArr[0],Volume = rawArr[1],Count = rawArr[2]
                    });
                }
            }
        }

        public void Clear()
        {
            DataType = "";
            Code = "";
            Type = "";
            BidData = new List<PriceData>();
            OfferData = new List<PriceData>();
            // If trailing fields are missing, IEP and IEV stay "0" and the bid and offer lists
            // stay empty rather than null.
            IEP = "0";
            IEV = "0";
        }

        public class PriceData
        {
            public string Price { get; set; }
            public string Volume { get; set; }
            public string Count { get; set; }

            public PriceData()
            {
                Price = "";
                Volume = "";
                Count = "";
            }
        }
    }

    
}
