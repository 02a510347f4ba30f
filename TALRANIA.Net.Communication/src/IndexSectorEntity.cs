/*
 * Groups stock ids under an index or sector code, keeping both a flat stock list and
 * per-sub-sector stock lists. The four-argument constructor and Update both follow the same path.
 * Each adds the stock id to the top-level list unless it is already there, then finds the
 * sub-sector by code and either creates it with that stock or passes the stock to its Update. Ids
 * and codes are matched after trimming and upper-casing, but they are stored exactly as passed.
 * Clone returns a shallow copy.
 */
using System;
using System.Collections.Generic;

namespace TALRANIA.Net.Communication
{
    public class IndexSectorEntity : ICloneable
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public bool IsIndex { get; set; }

        public List<string> StockList { get; set; }

        public List<SubSectorEntity> SubSectorList { get; set; }

        /// <summary>
        /// SubSectorList is left null here; Update creates it on first use, so Update is the way to
        /// add stocks to an instance built this way.
        /// </summary>
        public IndexSectorEntity()
        {
            Code = "";
            Name = "";
            IsIndex = true;
            StockList = new List<string>();
        }

        /// <summary>
        /// Name starts as a copy of code. Neither list exists yet in this constructor, so both are
        /// created before the first stock is recorded.
        /// </summary>
        public IndexSectorEntity(string code, string subSectorCode, bool isIndex, string stockId)
        {
            Code = code;
            Name = code;
            IsIndex = isIndex;
            if (StockList == null)
            {
                StockList = new List<string>();
            }
            // Surrounding spaces and letter case are ignored when matching: once " bbca" is
            // stored, "BBCA" is not added again. stockId must not be null, since Trim is called on
            // it.
            if (!StockList.Exists(delegate (string x) { return x.Trim().ToUpper().Equals(stockId.Trim().ToUpper()); }))
            {
                StockList.Add(stockId);
            }

            if (SubSectorList == null)
            {
                SubSectorList = new List<SubSectorEntity>();
            }

            // FindIndex returns -1 when no sub-sector code matches under the same trim and case
            // rule. In that case a new sub-sector holding this stock is appended; otherwise the
            // existing one records the stock.
            int index = SubSectorList.FindIndex(delegate (SubSectorEntity x) { return x.Code.Trim().ToUpper().Equals(subSectorCode.Trim().ToUpper()); });
            if (index < 0)
            {
                SubSectorList.Add(new SubSectorEntity(subSectorCode, stockId));
            }
            else
            {
                SubSectorList[index].Update(stockId);
            }
        }

        /// <summary>
        /// Code and Name are kept as they are, while IsIndex takes the value from the latest call.
        /// </summary>
        public void Update(string subSectorCode, bool isIndex, string stockId)
        {
            IsIndex = isIndex;
            if (StockList == null)
            {
                StockList = new List<string>();
            }
            if (!StockList.Exists(delegate (string x) { return x.Trim().ToUpper().Equals(stockId.Trim().ToUpper()); }))
            {
                StockList.Add(stockId);
            }

            if (SubSectorList == null)
            {
                SubSectorList = new List<SubSectorEntity>();
            }

            int index = SubSectorList.FindIndex(delegate (SubSectorEntity x) { return x.Code.Trim().ToUpper().Equals(subSectorCode.Trim().ToUpper()); });
            if (index < 0)
            {
                SubSectorList.Add(new SubSectorEntity(subSectorCode, stockId));
            }
            else
            {
                SubSectorList[index].Update(stockId);
            }
        }

        /// <summary>
        /// The clone shares the same StockList and SubSectorList objects, so stocks added through
        /// either instance appear in both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    public class SubSectorEntity : ICloneable
    {
        public string Code { get; set; }
        public List<string> StockList { get; set; }

        public SubSectorEntity()
        {
            Code = "";
            StockList = new List<string>();
        }

        public SubSectorEntity(string code, string stockId)
        {
            Code = code;
            if (StockList == null)
            {
                StockList = new List<string>();
            }
            if (!StockList.Exists(delegate (string x) { return x.Trim().ToUpper().Equals(stockId.Trim().ToUpper()); }))
            {
                StockList.Add(stockId);
            }
        }

        /// <summary>
        /// Relies on StockList being non-null, which both constructors set up.
        /// </summary>
        public void Update(string stockId)
        {
            if (!StockList.Exists(delegate (string x) { return x.Trim().ToUpper().Equals(stockId.Trim().ToUpper()); }))
            {
                StockList.Add(stockId);
            }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
