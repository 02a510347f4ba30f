using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TALRANIA.Net.Communication;

namespace TALRANIA.Net.Communication
{


    /// <summary>
    /// Reference-counts feed subscriptions per "{typeData}|{code}" key, so the same instrument can
    /// be tracked separately for each data type.
    /// </summary>
    public class SubscriptionSemaphore
    {



        private const int MaxSubscriptions = 50;

        //Making Dictionary {code, (rank, DT)} thread-safe by one thread doesn't remove its sibilings
        private static readonly ConcurrentDictionary<string, SubscriptionData> subscriptions
            = new ConcurrentDictionary<string, SubscriptionData>();

        /// <summary>
        /// Shared by every SubscriptionData; each subscribe or unsubscribe takes the next value, so
        /// a lower Version means an entry untouched for longer.
        /// </summary>
        private static long _versionCounter = 0;  // Class-level counter for incrementing versions

        //debug

        public static void DebugData(string from)
        {
            foreach (var kv in subscriptions)
            {
                System.Console.WriteLine($"{from} subscriptions {kv.Key} | {kv.Value.Code} | {kv.Value.Rank} | {kv.Value.Version}");

            }
        }

        public static void InitializeData(string code, IQPDataTypeEnum typeData)
        {


            // TryAdd leaves an existing entry unchanged; a new entry starts at rank 0, so it can
            // be evicted until something subscribes to it.
            subscriptions.TryAdd($"{typeData}|{code}", new SubscriptionData(code, rank: 0, typeData));
        }

        public static bool Subscribe(string code, IQPDataTypeEnum typeData)
        {
            bool isNewSubscription = true;

            // The update delegate can run more than once under contention, so the flag is set
            // inside it from the resulting rank rather than being counted.
            subscriptions.AddOrUpdate(
            $"{typeData}|{code}",
            key => new SubscriptionData(code, rank: 1, typeData), // Called for new key
            (key, existingValue) =>
            {
                // The entry is locked so its rank is read as this call left it. An entry that an
                // Unsubscribe removes meanwhile fails the update, and a new one is added instead.
                lock (existingValue)
                {
                    existingValue.SubscribeData();
                    // An entry created by InitializeData at rank 0 reaches rank 1 on its first
                    // Subscribe, so that call still reports a new feed subscription.
                    isNewSubscription = existingValue.Rank == 1; // If rank == 1, it was just added
                }
                return existingValue;
            });
            return isNewSubscription; // True if new, false if updated
        }

        public static bool Unsubscribe(string code, IQPDataTypeEnum typeData)
        {
            string key = $"{typeData}|{code}";
            if (subscriptions.TryGetValue(key, out var subscriptionData))
            {
                // Locked like Subscribe, so no subscribe on this entry comes between the rank
                // check and the removal.
                lock (subscriptionData)
                {
                    subscriptionData.UnsubscribeData();

                    // The entry is removed only when its last holder leaves, and true tells the
                    // caller to drop the feed. An entry a later Subscribe put in its place stays.
                    if (subscriptionData.Rank <= 0)
                    {
                        return subscriptions.TryRemove(new KeyValuePair<string, SubscriptionData>(key, subscriptionData));
                    }
                    return false;
                }
            }
            return false;
        }
        //not has rank 
        public static string Unsubscribes(string code, IQPDataTypeEnum typeData)
        {

            if (subscriptions.TryGetValue($"{typeData}|{code}", out var subscriptionData))
            {
                subscriptionData.UnsubscribeData();
                // The entry stays in the map even at rank 0; eviction happens only once the map
                // holds more than the cap.
                return GetRemoveCode(typeData);
            }
            return "";
        }

        //remove regardless of  code unsubscription
        public static string UnsubscribeSigle(string code, IQPDataTypeEnum typeData)
        {
            string key = $"{typeData}|{code}";
            if (subscriptions.TryRemove(key, out var subscriptionData))
            {
                subscriptionData.UnsubscribeData();

                if (subscriptionData.Rank <= 0)
                {
                    subscriptions.TryRemove(key, out _);
                }
                return code;
            }
            return "";
        }
        /// <summary>
        /// Returns the code of the evicted entry, or "" when the map is within the cap or no rank-0
        /// entry of this data type exists.
        /// </summary>
        private static string GetRemoveCode(IQPDataTypeEnum typeData)
        {
            // Check if we exceed the max number of subscriptions (50)
            if (subscriptions.Count > MaxSubscriptions)
            {
                // Only unused entries of the same data type are candidates; the lowest Version is
                // the one touched longest ago. With 51 entries and rank-0 versions 7 and 12, key 7
                // is evicted.
                var oldestKey = subscriptions
                    .Where(kv => kv.Value.Rank == 0 && kv.Value.TypeData == typeData)  // Only target those with count 0
                    .OrderBy(kv => kv.Value.Version)  // Order by version (oldest first)
                    .Select(kv => kv.Key)
                    .FirstOrDefault();  // Get the first candidate for removal

                if (oldestKey == null) { return ""; }
                // Another thread may have removed the key already, or subscribed to it since,
                // which also yields "".
                if (subscriptions.TryGetValue(oldestKey, out var data))
                {
                    lock (data)
                    {
                        if (data.Rank == 0 && subscriptions.TryRemove(new KeyValuePair<string, SubscriptionData>(oldestKey, data)))
                        {
                            return data.Code;
                        }
                    }
                }
            }
            return "";
        }
        // Helper method to check if a code exists
        public static bool FindSubscribeCode(string code, IQPDataTypeEnum typeData)
        {
            return subscriptions.ContainsKey($"{typeData}|{code}");
        }

        public static List<string> AllSemaphores()
        {
            return subscriptions.Values
                 .OrderBy(s => s.Version)
                 .Select(s => s.Code)
                 .ToList();
        }

        public static List<SubscriptionData> AllDataSemaphores()
        {

            return subscriptions.Values
            .OrderBy(s => s.Version)
            .ToList();
        }

        // Public method to clear the data
        public static void ClearAll()
        {
            subscriptions.Clear();  // Clear all subscriptions in the thread-safe dictionary
            Console.WriteLine("Cleared all subscriptions.");
        }

        public class SubscriptionData
        {
            public string Code { get; set; }
            public int Rank { get; private set; }
            public IQPDataTypeEnum TypeData { get; private set; }
            public long Version { get; private set; }  // New: Version for tracking order

            public SubscriptionData(string code, int rank = 1, IQPDataTypeEnum typeData = IQPDataTypeEnum.Top20Data)
            {
                Code = code;
                Rank = rank;
                Version = Interlocked.Increment(ref _versionCounter);
                TypeData = typeData;
            }

            public void SubscribeData()
            {
                lock (this)
                {
                    Rank += 1;
                    Version = Interlocked.Increment(ref _versionCounter);  // Increment version for ordering
                }
            }

            public void UnsubscribeData()
            {
                // Rank never goes below zero, so repeated unsubscribes leave it at 0 and do not
                // advance Version.
                lock (this)
                {
                    if (Rank > 0)
                    {

                        Rank -= 1;
                        Version = Interlocked.Increment(ref _versionCounter);  // Increment version for ordering
                    }
                }
            }
        }
    }

}
