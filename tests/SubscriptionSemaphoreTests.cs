using System.Linq;
using Xunit;
using static TALRANIA.Net.Communication.IQPDataTypeEnum;
using static TALRANIA.Net.Communication.SubscriptionSemaphore;

namespace TALRANIA.Tests
{
    /// <summary>
    /// SubscriptionSemaphore is process-wide: tests touching it (also via IqpCommunication) go in
    /// this collection, which runs alone.
    /// </summary>
    [CollectionDefinition("SubscriptionSemaphore", DisableParallelization = true)]
    public class SubscriptionSemaphoreCollection
    {
    }

    [Collection("SubscriptionSemaphore")]
    public class SubscriptionSemaphoreTests
    {
        [Fact]
        public void Subscribe_CountsHoldersUntilTheLastLeaves()
        {
            const string code = "T2_SUB";
            Assert.True(Subscribe(code, QuoteData));
            Assert.False(Subscribe(code, QuoteData));
            // Each data type keeps its own entry for the same code.
            Assert.True(Subscribe(code, IndexData));

            Assert.False(Unsubscribe(code, QuoteData));
            Assert.True(FindSubscribeCode(code, QuoteData));
            Assert.True(Unsubscribe(code, QuoteData));
            Assert.False(FindSubscribeCode(code, QuoteData));
            Assert.False(Unsubscribe(code, QuoteData));

            Assert.True(FindSubscribeCode(code, IndexData));
            Assert.True(Unsubscribe(code, IndexData));
        }

        [Fact]
        public void InitializeData_StartsAtRankZeroAndFirstSubscribeIsNew()
        {
            const string code = "T2_INIT";
            InitializeData(code, Top20Data);
            Assert.True(FindSubscribeCode(code, Top20Data));
            Assert.True(Subscribe(code, Top20Data));
            Assert.False(Subscribe(code, Top20Data));
            // An existing entry is left unchanged, so one holder remains after one unsubscribe.
            InitializeData(code, Top20Data);
            Assert.False(Unsubscribe(code, Top20Data));

            // UnsubscribeSigle removes the entry whatever its rank.
            Assert.Equal(code, UnsubscribeSigle(code, Top20Data));
            Assert.Equal("", UnsubscribeSigle(code, Top20Data));
            Assert.False(FindSubscribeCode(code, Top20Data));
        }

        [Fact]
        public void Unsubscribes_EvictsOldestUnusedEntryOfItsTypeOnlyPastTheCap()
        {
            var type = BestQuoteData;
            InitializeData("T2_OTHER", OrderData);
            try
            {
                Assert.True(AllDataSemaphores().Count < 50);
                Subscribe("T2_E00", type);
                // Within the cap the entry stays at rank 0 and nothing is evicted.
                Assert.Equal("", Unsubscribes("T2_E00", type));
                Assert.True(FindSubscribeCode("T2_E00", type));
                Assert.Equal("", Unsubscribes("T2_NONE", type));

                for (int i = 1; i <= 50; i++)
                {
                    InitializeData("T2_E" + i.ToString("00"), type);
                }
                Subscribe("T2_E00", type);

                // T2_E00 drops to rank 0 with the newest version, so T2_E01 is now the oldest.
                Assert.Equal("T2_E01", Unsubscribes("T2_E00", type));
                Assert.False(FindSubscribeCode("T2_E01", type));
                Assert.True(FindSubscribeCode("T2_E00", type));
                Assert.True(FindSubscribeCode("T2_OTHER", OrderData));
                Assert.Equal("T2_E02", AllDataSemaphores().First(s => s.Code.StartsWith("T2_E")).Code);
            }
            finally
            {
                for (int i = 0; i <= 50; i++)
                {
                    UnsubscribeSigle("T2_E" + i.ToString("00"), type);
                }
                UnsubscribeSigle("T2_OTHER", OrderData);
            }
        }
    }
}
