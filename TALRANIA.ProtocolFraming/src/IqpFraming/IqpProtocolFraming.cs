// IQP socket wire layout. Plain ASCII text, one layout for every frame kind:
//
//     '#' KIND { '|' FIELD } '\n'
//
// KIND is three upper-case letters; a FIELD never holds '#', '|' or '\n'. A '#' always starts a
// new frame (an unfinished frame before it is dropped); text outside a frame is noise and is
// ignored; a frame is whole only when its '\n' arrives. The stream may be split anywhere.
//
// Client -> server (CreateFrame returns this text, '\n' included):
//   #SUB|<code>,<code>,...|<fieldId>,<fieldId>,...   SubscribtionFrameData (either list may be empty)
//   #RBQ|<StockCode>                                 RequestBestQuoteOrderBookFrameData
//   #RT2|<id>                                        RequestTop20FrameData; <id> = (char)(byte)Top20Type
//   #SQT|<QuoteId>|<Status>                          SubsQuoteFrameData     (Status "1" subscribe, "0" stop)
//   #SOB|<StockId>|<Status>                          SubsOrderBookFrameData
//   #ST2|<Top20Id>|<Status>                          SubsTop20FrameData     (Top20Id: the one-character id)
//   #SLT|<Status>                                    SubsLiveTradeFrameData
//   #SLO|<Status>                                    SubsLiveOrderFrameData
//
// Server -> client (ProcessStream raises one event per whole frame, with a fresh frame object):
//   #CTL|<text>                                      OnControlFrame, ControlFrameData.Data = text
//   #QUO|<fieldId>=<value>|...                       OnQuoteFrame, QuoteFrameData (ids of EnumQuoteFieldIdCode;
//                                                    split at the first '=')
//   #ORD|Status|Code|Time|OrderNumber|OrderCommand|Price|Volume|Broker|Balance|Investor
//                                                    OnOrderFrame, OrderFrameData
//   #TRD|Status|Code|Date|Time|TradeNumber|TradeCommand|Price|Volume|Buyer|BuyerType|Seller|SellerType|Change|AveragePrice
//                                                    OnTradeFrame, TradeFrameData
//   #T20|Type|Status|Top1|...|Top20                  OnTop20Frame, Top20FrameData (Type: the one-character id;
//                                                    missing tops are "")
//   #BQO|OrderBookType|Code|IEP|IEV|<price>,<number>,<lot>|...
//                                                    OnBestQuoteOrderBookFrame, BestQuoteOrderBookFrameData
//                                                    (OrderBookType "B" bid or "S" offer; levels best first)
//   Any other KIND is dropped without an event.
using System;
using System.Collections.Generic;
using System.Text;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// Reader and writer of the IQP socket feed, in the layout described at the top of this file.
    /// </summary>
    public class IqpProtocolFraming
    {
        private readonly StringBuilder _frame = new StringBuilder();
        private bool _inFrame = false;

        public event EventHandler<ControlEventArgs> OnControlFrame;
        public event EventHandler<QuoteEventArgs> OnQuoteFrame;
        public event EventHandler<OrderEventArgs> OnOrderFrame;
        public event EventHandler<TradeEventArgs> OnTradeFrame;
        public event EventHandler<Top20EventArgs> OnTop20Frame;
        public event EventHandler<BestQuoteOrderBookEventArgs> OnBestQuoteOrderBookFrame;

        /// <summary>
        /// Feed one character at a time; the event of a frame is raised when its '\n' arrives.
        /// Always returns true.
        /// </summary>
        public bool ProcessStream(char dataByte)
        {
            if (dataByte == '#')
            {
                _frame.Clear();
                _inFrame = true;
            }
            else if (_inFrame && dataByte == '\n')
            {
                _inFrame = false;
                RaiseFrame(new List<string>(_frame.ToString().Split('|')));
            }
            else if (_inFrame)
            {
                _frame.Append(dataByte);
            }

            return true;
        }

        /// <summary>
        /// The text of one outgoing frame, '\n' included.
        /// </summary>
        public string CreateFrame(IqpFrameData frame)
        {
            StringBuilder text = new StringBuilder("#").Append(frame.Kind);
            foreach (string field in frame.Fields)
            {
                text.Append('|').Append(field);
            }
            return text.Append('\n').ToString();
        }

        /// <summary>
        /// fields[0] is the frame's kind; the rest are its fields.
        /// </summary>
        private void RaiseFrame(List<string> fields)
        {
            string kind = fields[0];
            fields.RemoveAt(0);

            switch (kind)
            {
                case "CTL":
                    OnControlFrame?.Invoke(this, new ControlEventArgs { ControlMessage = new ControlFrameData(fields) });
                    break;
                case "QUO":
                    OnQuoteFrame?.Invoke(this, new QuoteEventArgs { QuoteData = new QuoteFrameData(fields) });
                    break;
                case "ORD":
                    OnOrderFrame?.Invoke(this, new OrderEventArgs { OrderData = new OrderFrameData(fields) });
                    break;
                case "TRD":
                    OnTradeFrame?.Invoke(this, new TradeEventArgs { TradeData = new TradeFrameData(fields) });
                    break;
                case "T20":
                    OnTop20Frame?.Invoke(this, new Top20EventArgs { Top20Data = new Top20FrameData(fields) });
                    break;
                case "BQO":
                    OnBestQuoteOrderBookFrame?.Invoke(this, new BestQuoteOrderBookEventArgs { BestQuoteOrderBookData = new BestQuoteOrderBookFrameData(fields) });
                    break;
            }
        }
    }
}
