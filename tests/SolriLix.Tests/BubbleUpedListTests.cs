using System;
using System.Collections.Generic;
using System.Linq;
using SolriLix.CommonLibrary.Collections;
using Xunit;

namespace SolriLix.Tests
{
    public class BubbleUpedListTests
    {
        private static BubbleUpedList<string> Create(params string[] items)
        {
            var list = new BubbleUpedList<string>();
            foreach (var item in items)
            {
                list.Add(item);
            }
            return list;
        }

        [Fact]
        public void ICollectionContainsAndRemoveFindTheFirstEqualElement()
        {
            ICollection<string> list = Create("a", "b", "a", "c");

            Assert.True(list.Contains("b"));
            Assert.False(list.Contains("z"));
            Assert.True(list.Remove("a"));
            Assert.False(list.Remove("z"));
            Assert.Equal(new[] { "c", "b", "a" }, list.ToArray());
        }
    }
}
