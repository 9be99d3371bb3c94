/*
 * Checks a FIFO queue shared across threads. Its Dequeue returns a pair: ValueT holds the item and
 * ValueU tells whether one was taken before the timeout. One test feeds the queue from a producer
 * thread and one checks the timeout on an empty queue. A third test holds the queue's private
 * lock, reached through reflection, to line up two consumers at once.
 */
using System;
using System.Linq;
using System.Threading;
using SolriLix.CommonLibrary.Threading;
using Xunit;

namespace SolriLix.Tests
{
    public class ExclusiveQueueTests
    {
        [Fact]
        public void ItemsEnqueuedOnAnotherThreadComeOutInOrder()
        {
            using (var queue = new ExclusiveQueue<int>())
            {
                // The producer runs beside the consumer loop, so each Dequeue may have to wait;
                // the ten-second timeout bounds a hang.
                var producer = new Thread(() =>
                {
                    for (var i = 0; i < 100; i++)
                    {
                        queue.Enqueue(i);
                    }
                });
                producer.Start();

                for (var i = 0; i < 100; i++)
                {
                    var item = queue.Dequeue(TimeSpan.FromSeconds(10));
                    Assert.True(item.ValueU);
                    Assert.Equal(i, item.ValueT);
                }
                producer.Join();
                Assert.Equal(0, queue.Count);
            }
        }

        [Fact]
        public void DequeueWithTimeoutOnAnEmptyQueueAnswersFalse()
        {
            using (var queue = new ExclusiveQueue<string>())
            {
                queue.Enqueue("a");
                Assert.Equal("a", queue.Dequeue().ValueT);

                // On timeout ValueU is false and ValueT is the default, which is null for string.
                var item = queue.Dequeue(TimeSpan.FromMilliseconds(50));
                Assert.False(item.ValueU);
                Assert.Null(item.ValueT);
            }
        }

        [Fact]
        public void TwoConsumersPastTheGateLeaveNoSignalForAnEmptyQueue()
        {
            using (var queue = new ExclusiveQueue<int>())
            {
                // Both consumers pass the gate before either takes the lock
                var syncRoot = typeof(ExclusiveQueue<int>)
                    .GetField("SyncRoot_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(queue);
                var results = new int[2];
                var consumers = new Thread[2];
                // Consumer 0 starts with one item queued, and item 2 is added while it waits. Two
                // items are therefore queued before either consumer gets past syncRoot, and each
                // 200 ms sleep gives a thread time to reach the lock.
                queue.Enqueue(1);
                lock (syncRoot)
                {
                    for (var i = 0; i < 2; i++)
                    {
                        var slot = i;
                        consumers[i] = new Thread(() => results[slot] = queue.Dequeue(TimeSpan.FromSeconds(10)).ValueT);
                        consumers[i].Start();
                        Thread.Sleep(200);
                        if (i == 0) queue.Enqueue(2);
                    }
                }
                foreach (var consumer in consumers) consumer.Join();

                // Each consumer got a distinct item, and the final 50 ms dequeue shows that no
                // leftover wake-up lets a consumer succeed on the now empty queue.
                Assert.Equal(new[] { 1, 2 }, results.OrderBy(x => x));
                Assert.False(queue.Dequeue(TimeSpan.FromMilliseconds(50)).ValueU);
            }
        }
    }
}
