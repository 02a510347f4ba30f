/*
 * Holds an order book for one code, split into two sides keyed "B" and "S", plus IEP and IEV
 * doubles. Each side maps a double key to an OrderBookData entry. The constructor creates both
 * sides, so code can index Data["B"] and Data["S"] without a prior check. ClearData empties one
 * side in place, and Clone is shallow, so a copy shares both side dictionaries with its original.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using TALRANIA.Net.Common;
using TALRANIA.ProtocolFraming;
using static TALRANIA.Net.Common.Enums;


namespace TALRANIA.Net.Communication
{
    public class IQP_BestQuoteEntity : ICloneable
    {
        public string Code { get; set; }
        public long RowVersion { get; set; }
        public ConcurrentDictionary<string, ConcurrentDictionary<double, OrderBookData>> Data { get; set; }
        public double IEP { get; set; }
        public double IEV { get; set; }

        public IQP_BestQuoteEntity()
        {
            this.Data = new ConcurrentDictionary<string, ConcurrentDictionary<double, OrderBookData>>();
            this.Data.TryAdd("B", new ConcurrentDictionary<double, OrderBookData>());
            this.Data.TryAdd("S", new ConcurrentDictionary<double, OrderBookData>());
            this.IEV = 0;
            this.IEP = 0;
        }

        /// <summary>
        /// A key other than those present is ignored rather than throwing, and the side's
        /// dictionary object stays in Data.
        /// </summary>
        public void ClearData(string key)
        {
            if (this.Data.ContainsKey(key))
            {
                this.Data[key].Clear();
            }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public class OrderBookData
        {
            public double Number { get; set; }
            public double Lot { get; set; }
            public double Price { get; set; }
            public long RowVersion { get; set; }
        }
    }
}
