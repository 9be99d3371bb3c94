/*
 * Checks a fixed-capacity ring list: once Count reaches MaxSize, Add overwrites the oldest item,
 * and index 0 names the oldest item still held. Tests build lists with Create and read them back
 * oldest first through ByIndexer. They cover Insert and RemoveAt on full and partly filled lists,
 * Remove, the bounds CopyTo enforces, ResetMaxSize and enumeration order.
 */
using System;
using System.Linq;
using SolriLix.CommonLibrary.Collections;
using Xunit;

namespace SolriLix.Tests
{
    public class RingListTests
    {
        private static RingList<int> Create(int maxSize, params int[] items)
        {
            var list = new RingList<int>(maxSize);
            foreach (var item in items)
            {
                list.Add(item);
            }
            return list;
        }

        private static int[] ByIndexer(RingList<int> list)
        {
            var items = new int[list.Count];
            for (var i = 0; i < list.Count; i++)
            {
                items[i] = list[i];
            }
            return items;
        }

        [Fact]
        public void AddBeyondMaxSizeOverwritesTheOldest()
        {
            // With capacity 3, adding 1 to 5 leaves 3, 4, 5, so 3 sits at index 0 and 1 and 2 are
            // gone.
            var list = Create(3, 1, 2, 3, 4, 5);

            Assert.Equal(3, list.Count);
            Assert.Equal(new[] { 3, 4, 5 }, ByIndexer(list));
            Assert.Equal(new[] { true, false }, new[] { list.Contains(5), list.Contains(2) });
            Assert.Equal(0, list.IndexOf(3));
            Assert.Equal(2, list.IndexOf(5));
            Assert.Equal(-1, list.IndexOf(1));

            list = Create(3, 1, 2, 1, 2);
            // From 1, 2, 1, 2 only 2, 1, 2 remain, and IndexOf returns the match nearest the
            // oldest end.
            Assert.Equal(new[] { 2, 1, 2 }, ByIndexer(list));
            Assert.Equal(0, list.IndexOf(2));
        }

        [Fact]
        public void IndexerRejectsIndexesOutsideTheList()
        {
            var list = Create(3, 1, 2);

            list[1] = 7;
            Assert.Equal(new[] { 1, 7 }, ByIndexer(list));
            // Bounds follow Count, not MaxSize: index 2 fails when the capacity is 3 but only two
            // items are held.
            Assert.Throws<IndexOutOfRangeException>(() => list[2]);
            Assert.Throws<IndexOutOfRangeException>(() => list[-1]);
        }

        [Fact]
        public void InsertOnAFullWrappedListDropsTheNewestAndKeepsOrder()
        {
            var list = Create(3, 1, 2, 3, 4, 5);
            // Inserting into a full list shifts later items toward the newest end and drops the
            // newest. So 3, 4, 5 becomes 9, 3, 4, and 2, 3, 4 with 8 inserted at index 1 becomes
            // 2, 8, 3.
            list.Insert(0, 9);
            Assert.Equal(new[] { 9, 3, 4 }, ByIndexer(list));

            list = Create(3, 1, 2, 3, 4);
            list.Insert(1, 8);
            Assert.Equal(new[] { 2, 8, 3 }, ByIndexer(list));
        }

        [Fact]
        public void InsertOnANonFullListGrowsIt()
        {
            var list = Create(4, 1, 2);

            list.Insert(1, 8);
            Assert.Equal(new[] { 1, 8, 2 }, ByIndexer(list));
            // An index equal to Count appends. Afterwards Count is 4, so index 5 lies past it and
            // throws.
            list.Insert(3, 9);
            Assert.Equal(new[] { 1, 8, 2, 9 }, ByIndexer(list));
            Assert.Throws<ArgumentOutOfRangeException>(() => list.Insert(5, 0));

            list = Create(2);
            list.Insert(0, 5);
            Assert.Equal(new[] { 5 }, ByIndexer(list));
        }

        [Fact]
        public void InsertAtTheEndOfAFullListAddsIt()
        {
            var list = Create(3, 1, 2, 3, 4);

            // At index Count a full list acts like Add and drops the oldest item, 2, rather than
            // the newest.
            list.Insert(3, 9);
            Assert.Equal(new[] { 3, 4, 9 }, ByIndexer(list));
        }

        [Fact]
        public void RemoveAtOnFullAndNonFullLists()
        {
            var list = Create(3, 1, 2, 3, 4);
            // Removing from a full list frees a slot. The next Add grows the list back to three
            // items, and only 6 overwrites the oldest, 3.
            list.RemoveAt(0);
            Assert.Equal(new[] { 3, 4 }, ByIndexer(list));
            list.Add(5);
            list.Add(6);
            Assert.Equal(new[] { 4, 5, 6 }, ByIndexer(list));

            list = Create(3, 1, 2);
            list.RemoveAt(1);
            Assert.Equal(new[] { 1 }, ByIndexer(list));
            // RemoveAt throws ArgumentOutOfRangeException, where the indexer throws
            // IndexOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => list.RemoveAt(1));
        }

        [Fact]
        public void RemoveDeletesEveryEqualItem()
        {
            // Capacity 4 keeps 1, 7, 2, 7 of the five items added, and a single Remove deletes
            // both 7s.
            var list = Create(4, 7, 1, 7, 2, 7);

            Assert.True(list.Remove(7));
            Assert.Equal(new[] { 1, 2 }, ByIndexer(list));
            Assert.False(list.Remove(7));
        }

        [Fact]
        public void CopyToWritesInIndexerOrderAndChecksItsBounds()
        {
            var list = Create(3, 1, 2, 3, 4, 5);

            var array = new int[4];
            // Items are written oldest first, so 3, 4, 5 fill slots 1 to 3; index 2 would leave
            // two slots for three items.
            list.CopyTo(array, 1);
            Assert.Equal(new[] { 0, 3, 4, 5 }, array);
            Assert.Throws<ArgumentException>(() => list.CopyTo(array, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => list.CopyTo(array, -1));
            Assert.Throws<ArgumentNullException>(() => list.CopyTo(null, 0));
        }

        [Fact]
        public void ResetMaxSizeKeepsTheNewestWhenShrinkingAndAllWhenGrowing()
        {
            var list = Create(4, 1, 2, 3, 4, 5, 6);
            // Shrinking 3, 4, 5, 6 to a capacity of 2 keeps the two newest items.
            list.ResetMaxSize(2);
            Assert.Equal(2, list.MaxSize);
            Assert.Equal(new[] { 5, 6 }, ByIndexer(list));

            list = Create(3, 1, 2, 3, 4);
            // Growing the capacity keeps 2, 3, 4, and then 5 and 6 fit without overwriting
            // anything until five items are held.
            list.ResetMaxSize(5);
            list.Add(5);
            list.Add(6);
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, ByIndexer(list));
        }

        [Fact]
        public void EnumerationYieldsTheIndexerOrder()
        {
            var list = Create(3, 1, 2, 3, 4, 5);

            var items = new System.Collections.Generic.List<int>();
            foreach (var item in list)
            {
                items.Add(item);
            }
            Assert.Equal(new[] { 3, 4, 5 }, items);
            // The non-generic enumerator gives the same oldest-first order.
            Assert.Equal(new object[] { 3, 4, 5 }, ((System.Collections.IEnumerable)list).Cast<object>());
        }
    }
}
