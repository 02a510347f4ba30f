/*
 * Turns tab-separated text frames into typed objects, and builds subscribe and unsubscribe
 * requests for the same feed. Incoming bytes go from ProcessDataByte to ProcessData. ProcessData
 * splits one frame on tabs and picks a data class by the first field. That class fills itself from
 * the field array, and the matching event is raised synchronously on the caller's thread. The
 * request builders join a command code and an optional instrument code with the same tab delimiter
 * and return ASCII bytes with no terminator added. The MessageCommand codes serve both directions:
 * a frame is routed by the same code that subscribes to it.
 */
using System;
using System.Text;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public class IqpFramingWS
    {
        /// <summary>
        /// PRC frames raise this event and IDX frames raise OnIDXDataFrame. Both are parsed into
        /// IqpPriceData, so subscribers tell them apart by the event, not by the type.
        /// </summary>
        public event EventHandler<IqpPriceData> OnPriceDataFrame;
        public event EventHandler<IqpPriceData> OnIDXDataFrame;
        public event EventHandler<IqpVVFData> OnVolValFreqDataFrame;
        public event EventHandler<IqpOrderBookData> OnOrderBookDataFrame;
        public event EventHandler<IqpTradeData> OnTradeDataFrame;
        public event EventHandler<IqpRankingData> OnRankingDataFrame;
        public event EventHandler<IqpIndexMemberRatioData> OnIndexRatioDataFrame;
        /// <summary>
        /// Carries only the formatted message text from an EVT frame, not the IqpSessionData object
        /// built for it.
        /// </summary>
        public event EventHandler<string> OnSessionChangedFrame;

        private StringBuilder orbBuffer = new StringBuilder();
        /// <summary>
        /// Separates fields both when splitting incoming frames and when joining request fields, so
        /// changing it changes both directions at once.
        /// </summary>
        private string fieldDelimiter = "\t";
        private string recordEndIndicator = "\t0";
        private StringBuilder messageBuffer = new StringBuilder();

        public void ProcessDataByte(byte[] dataRecv)
        {
            // Encoding.ASCII turns any byte above 0x7F into '?', so non-ASCII text in a frame
            // arrives altered. The array must hold one whole frame, because ProcessData parses
            // whatever it is given as a single frame and keeps nothing between calls.
            ProcessData(System.Text.Encoding.ASCII.GetString(dataRecv));
        }

        /// <summary>
        /// Expects one complete, non-null frame; a null string throws on Split.
        /// StringSplitOptions.None keeps empty fields, so positions stay aligned: "TRD\t\tABC"
        /// gives three fields with an empty second one, and each data class reads its fields by
        /// position.
        /// </summary>
        public void ProcessData(string dtRaw)
        {
            var dataArr = dtRaw.Split(new[] { fieldDelimiter }, StringSplitOptions.None);
            if(dataArr.Length == 0)
            {
                return;
            }

            // A frame whose first field matches none of the cases below falls through the switch
            // and raises no event. An exception thrown by an event handler propagates to the
            // caller of ProcessData.
            var code = dataArr[0];
            switch(code)
            {
                case MessageCommand.PriceSubs:
                    var itemPrice = new IqpPriceData();
                    itemPrice.InitData(dataArr);
                    OnPriceDataFrame?.Invoke(this, itemPrice);
                    break;

                case MessageCommand.VolValFreqSubs:
                    var itemVVF = new IqpVVFData();
                    itemVVF.InitData(dataArr);
                    OnVolValFreqDataFrame?.Invoke(this, itemVVF);
                    break;

                case MessageCommand.OrderBookSubs:
                    var itemOrderBook = new IqpOrderBookData();
                    itemOrderBook.InitData(dataArr);
                    OnOrderBookDataFrame?.Invoke(this, itemOrderBook);
                    break;

                case MessageCommand.TradeSubs:
                    var itemTrade = new IqpTradeData();
                    itemTrade.InitData(dataArr);
                    OnTradeDataFrame?.Invoke(this, itemTrade);
                    break;

                case MessageCommand.RankSubs:
                    var itemRank = new IqpRankingData();
                    itemRank.InitData(dataArr);
                    OnRankingDataFrame?.Invoke(this, itemRank);
                    break;

                case MessageCommand.IdxMemRatioSubs:
                    var itemIndexRatio = new IqpIndexMemberRatioData();
                    itemIndexRatio.InitData(dataArr);
                    OnIndexRatioDataFrame?.Invoke(this, itemIndexRatio);
                    break;

                case MessageCommand.SessionInfoSubs:
                    var itemSessInfo = new IqpSessionData();
                    itemSessInfo.InitData(dataArr);
                    OnSessionChangedFrame?.Invoke(this, itemSessInfo.Message);
                    break;

                // Index frames reuse the price layout, so their fields land in OpenPx, HighPx,
                // LowPx and the other price properties.
                case MessageCommand.IdxSubs:
                    var itemIdx = new IqpPriceData();
                    itemIdx.InitData(dataArr);
                    OnIDXDataFrame?.Invoke(this, itemIdx);
                    break;
            }
        }

        /// <summary>
        /// For code "ABC" this builds "PRC\tABC", or "!PRC\tABC" when unSubscribe is true. The
        /// other builders follow the same pattern with their own command pair. The code is appended
        /// as given, and any non-ASCII character in it becomes '?' in the returned bytes.
        /// </summary>
        public byte[] GeneratePriceDataRequest(string code, bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.PriceUnSubs).Append(fieldDelimiter).Append(code);
            else
                sbRequest.Append(MessageCommand.PriceSubs).Append(fieldDelimiter).Append(code);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }

        public byte[] GenerateVVFDataRequest(string code, bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.VolValFreqUnSubs).Append(fieldDelimiter).Append(code);
            else
                sbRequest.Append(MessageCommand.VolValFreqSubs).Append(fieldDelimiter).Append(code);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }
        
        /// <summary>
        /// Takes no code: the request is the command and a trailing tab only, either "TRD\t" or
        /// "!TRD\t".
        /// </summary>
        public byte[] GenerateTradeDataRequest(bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.TradeUnSubs).Append(fieldDelimiter);
            else
                sbRequest.Append(MessageCommand.TradeSubs).Append(fieldDelimiter);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }

        
        public byte[] GenerateOrdeBookDataRequest(string code, bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.OrderBookUnSubs).Append(fieldDelimiter).Append(code);
            else
                sbRequest.Append(MessageCommand.OrderBookSubs).Append(fieldDelimiter).Append(code);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }

        public byte[] GenerateRankDataRequest(string code, bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.RankUnSubs).Append(fieldDelimiter).Append(code);
            else
                sbRequest.Append(MessageCommand.RankSubs).Append(fieldDelimiter).Append(code);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }
        
        public byte[] GenerateIndexRatioDataRequest(string code, bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.IdxMemRatioUnSubs).Append(fieldDelimiter).Append(code);
            else
                sbRequest.Append(MessageCommand.IdxMemRatioSubs).Append(fieldDelimiter).Append(code);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }

        /// <summary>
        /// Like the trade request, this sends the EVT command and a trailing tab with no code.
        /// Frames that come back with that code are raised as OnSessionChangedFrame.
        /// </summary>
        public byte[] GenerateMarketInfoDataRequest(bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.SessionInfoUnSubs).Append(fieldDelimiter);
            else
                sbRequest.Append(MessageCommand.SessionInfoSubs).Append(fieldDelimiter);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }
        
        public byte[] GenerateIndexDataRequest(string code, bool unSubscribe = false)
        {
            var sbRequest = new StringBuilder();
            if (unSubscribe)
                sbRequest.Append(MessageCommand.IdxUnSubs).Append(fieldDelimiter).Append(code);
            else
                sbRequest.Append(MessageCommand.IdxSubs).Append(fieldDelimiter).Append(code);

            return System.Text.Encoding.ASCII.GetBytes(sbRequest.ToString());
        }

        
        /// <summary>
        /// Each unsubscribe code is its subscribe code with a leading "!". ProcessData matches
        /// incoming first fields only against the subscribe codes, so a frame that starts with "!"
        /// raises no event.
        /// </summary>
        private struct MessageCommand
        {
            public const string PriceSubs = "PRC";
            public const string PriceUnSubs = "!PRC";

            public const string VolValFreqSubs = "VVF";
            public const string VolValFreqUnSubs = "!VVF";

            public const string OrderBookSubs = "ORB";
            public const string OrderBookUnSubs = "!ORB";

            public const string TradeSubs = "TRD";
            public const string TradeUnSubs = "!TRD";

            public const string RankSubs = "RNK";
            public const string RankUnSubs = "!RNK";

            public const string IdxMemRatioSubs = "IDM";
            public const string IdxMemRatioUnSubs = "!IDM";

            public const string SessionInfoSubs = "EVT";
            public const string SessionInfoUnSubs = "!EVT";

            public const string IdxSubs = "IDX";
            public const string IdxUnSubs = "!IDX";
        }

    }
}
