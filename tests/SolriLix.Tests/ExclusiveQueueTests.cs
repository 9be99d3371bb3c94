using System;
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

                var item = queue.Dequeue(TimeSpan.FromMilliseconds(50));
                Assert.False(item.ValueU);
                Assert.Null(item.ValueT);
            }
        }
    }
}
