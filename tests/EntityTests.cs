/*
 * Tests for the entity classes' change notifications, value merging and stock-list deduplication,
 * and for the signalling queue MyQueueWaitHandle. Changes attaches a PropertyChanged handler and
 * hands back the live list it fills, so each test subscribes only after its setup and then asserts
 * on exactly the events its own calls raised. Order builds one filled OrderEntity that the view
 * tests copy from. Each test creates its own objects, so no state passes between tests.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using TALRANIA.Net.Communication;
using Xunit;

namespace TALRANIA.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// The handler stays attached after the call, so the list keeps growing; tests call Clear
        /// between steps instead of subscribing again.
        /// </summary>
        private static List<string> Changes(INotifyPropertyChanged source)
        {
            var names = new List<string>();
            source.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        private static OrderEntity Order()
        {
            return new OrderEntity
            {
                Select = true, OrderID = 7, StockID = "BBCA", OrderPrice = 1500, OrderStatus = "O", DoneLot = 1,
                BasketSendTime = "09:00:00", ParentID2 = 3, LastUpdate = "01-Jan-25 09:00:00",
            };
        }

        [Fact]
        public void OrderEntityView_InitOrderView_CopiesAllSilently()
        {
            var v = new OrderEntityView();
            var names = Changes(v);
            v.InitOrderView(Order());

            Assert.Empty(names);
            // Order() never sets a channel, yet the view reports Channel as "Dealer", so that
            // value comes from the view itself and not from the entity.
            Assert.Equal((true, 7, 1500d, "09:00:00", 3, "Dealer"), (v.Select, v.OrderID, v.OrderPrice, v.BasketSendTime, v.ParentID2, v.Channel));

            v.Note = "n";   // notifications are back on
            Assert.Equal(new[] { "Note" }, names);
        }

        [Fact]
        public void OrderEntityView_UpdateData_RaisesOnlyForChangedNotifyingValues()
        {
            var v = new OrderEntityView();
            v.InitOrderView(Order());
            var n = new OrderEntityView();
            n.InitOrderView(Order());
            (n.Select, n.BasketSendTime, n.OrderPrice, n.DoneLot, n.OrderStatus) = (false, "10:00:00", 1600, 2, "P");
            var names = Changes(v);

            v.UpdateData(n);

            Assert.Equal(new[] { "DoneLot", "OrderStatus" }, names);
            Assert.Equal((1600d, true, "09:00:00"), (v.OrderPrice, v.Select, v.BasketSendTime));

            names.Clear();
            // The values now match, so a second merge from the same source raises nothing.
            v.UpdateData(n);
            Assert.Empty(names);

            n.OrderStatus = "E";
            // The value is still copied ("E"), but no event fires, and SuppressNotify reads false
            // afterwards, so the flag lasts only for that one call.
            v.UpdateData(n, suppressNotify: true);
            Assert.Empty(names);
            Assert.Equal(("E", false), (v.OrderStatus, v.SuppressNotify));
        }

        [Fact]
        public void BotsEntity_UpdateData_RaisesOnlyForChangedValuesAndKeepsIdentity()
        {
            var b = new BotsEntity { BotId = 1, Selected = true, BotName = "bot", State = "Idle", Remarks = "r" };
            var names = Changes(b);
            // n differs in BotId, Selected, State and Price; BotId and Selected keep b's values,
            // and only State and Price raise.
            var n = new BotsEntity { BotId = 2, Selected = false, BotName = "bot", State = "Run", Remarks = "r", Price = "100" };

            b.UpdateData(n);

            Assert.Equal(new[] { "State", "Price" }, names);
            Assert.Equal((1, true, "Run"), (b.BotId, b.Selected, b.State));

            names.Clear();
            b.UpdateData(n);
            Assert.Empty(names);
        }

        [Fact]
        public void IndexSectorEntity_Update_DeduplicatesStocksAndSubSectors()
        {
            var e = new IndexSectorEntity();
            e.Update("Bank", false, "BBCA");
            // Names are trimmed and compared without case: " bank " and "BANK" join the first
            // "Bank" entry, keeping its spelling, and " bbca" counts as a duplicate of BBCA.
            e.Update(" bank ", false, " bbca");
            e.Update("BANK", true, "BBRI");
            e.Update("Coal", true, "ADRO");

            Assert.True(e.IsIndex);
            // The top-level list holds each distinct stock once, in first-seen order across every
            // sub-sector.
            Assert.Equal(new[] { "BBCA", "BBRI", "ADRO" }, e.StockList);
            Assert.Equal(2, e.SubSectorList.Count);
            Assert.Equal("Bank", e.SubSectorList[0].Code);
            Assert.Equal(new[] { "BBCA", "BBRI" }, e.SubSectorList[0].StockList);
            Assert.Equal(new[] { "ADRO" }, e.SubSectorList[1].StockList);

            // SubSectorEntity applies the same rule: " adro" matches the existing ADRO, and only
            // PTBA is appended.
            var s = new SubSectorEntity("Coal", "ADRO");
            s.Update(" adro");
            s.Update("PTBA");
            Assert.Equal(new[] { "ADRO", "PTBA" }, s.StockList);
        }

        [Theory]
        [InlineData("RG-SYARIAH", ClientEntity.eClientCategory.eSyariah)]
        [InlineData("margin", ClientEntity.eClientCategory.eMargin)]
        [InlineData("Institusi", ClientEntity.eClientCategory.eInstitusi)]
        [InlineData("SHORT", ClientEntity.eClientCategory.eShort)]
        [InlineData("", ClientEntity.eClientCategory.eReguler)]
        public void ClientEntity_GetClientCategory(string category, ClientEntity.eClientCategory expected)
        {
            Assert.Equal(expected, ClientEntity.GetClientCategory(category));
        }

        [Fact]
        public void MyQueueWaitHandle_SignalsWhileItemsRemain()
        {
            // The handle stays set while any items remain and resets only when TryDequeue empties
            // the queue; after Dispose it reads as set.
            var q = new MyQueueWaitHandle<int>();
            var h = q.GetWaitHandle();
            Assert.False(h.WaitOne(0));

            q.Enqueue(1);
            q.Enqueue(2);
            Assert.True(h.WaitOne(0));
            Assert.True(q.TryDequeue(out int first) && first == 1);
            Assert.True(h.WaitOne(0));
            q.Enqueue(3);
            Assert.True(q.TryDequeue(out int second) && second == 2);
            Assert.True(q.TryDequeue(out int third) && third == 3);
            Assert.False(h.WaitOne(0));     // reset once drained
            Assert.False(q.TryDequeue(out int none));

            // Only Enqueue through this type signals; the base queue's Enqueue does not.
            ((ConcurrentQueue<int>)q).Enqueue(4);
            // After the base Enqueue the item sits in the queue while the handle stays unset;
            // Clear then removes it.
            Assert.False(h.WaitOne(0));
            q.Clear();
            Assert.True(q.IsEmpty);

            q.Dispose();
            Assert.True(h.WaitOne(0));
        }

        [Fact]
        public void MyQueueWaitHandle_WakesAWaitingConsumer()
        {
            var q = new MyQueueWaitHandle<string>();
            // The enqueue runs on another thread; because the handle stays set once signalled, the
            // test passes whether it runs before or during the 10-second wait.
            Task.Run(() => q.Enqueue("x"));

            Assert.True(q.GetWaitHandle().WaitOne(10000));
            Assert.True(q.TryDequeue(out string s));
            Assert.Equal("x", s);
        }
    }
}
