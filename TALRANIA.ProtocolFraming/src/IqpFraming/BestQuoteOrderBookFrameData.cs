using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// One side of a stock's order book, with the fields of an IQP_BestQuoteEntity as text:
    /// OrderBookType ("B" bid, "S" offer), Code, IEP, IEV and the price levels, best first.
    /// </summary>
    public class BestQuoteOrderBookFrameData : IqpFrameData
    {
        public BestQuoteOrderBookFrameData(IList<string> fields = null) : base("BQO", 4, fields)
        {
            Levels = new List<OrderBookLevelData>();
            for (int i = 4; fields != null && i < fields.Count; i++)
            {
                // The two commas added make sure of three parts even for a short level.
                string[] parts = (fields[i] + ",,").Split(',');
                Levels.Add(new OrderBookLevelData { Price = parts[0], Number = parts[1], Lot = parts[2] });
            }
        }

        public string OrderBookType { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
        public string Code { get { return Fields[(int)1]; } set { Fields[(int)1] = value; } }
        public string IEP { get { return Fields[(int)2]; } set { Fields[(int)2] = value; } }
        public string IEV { get { return Fields[(int)3]; } set { Fields[(int)3] = value; } }

        public List<OrderBookLevelData> Levels { get; private set; }
    }

    /// <summary>
    /// One price level of an order-book side: the price, the number of orders at it and their
    /// open lots.
    /// </summary>
    public class OrderBookLevelData
    {
        public string Price { get; set; }
        public string Number { get; set; }
        public string Lot { get; set; }
    }
}
