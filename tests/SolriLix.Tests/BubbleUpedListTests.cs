/*
 * Exercises a doubly linked list where Add puts each new item at the head, and where Bubbling,
 * MoveToHead, Remove and RangeRemoveFromTail rearrange or cut nodes in place. Each test builds a
 * list with Create and changes it through nodes taken from Head, Tail, Next and Previous. It then
 * checks the order through HeadToTail, which walks the links both ways. Other tests cover
 * ICollection lookup, the bounds CopyTo enforces, and an enumerator that fails once the list
 * changes.
 */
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

        /// <summary>
        /// Walks Next from Head and Previous from Tail, then asserts that both give the same order
        /// and that it matches Count. Any test that uses it therefore also checks that forward
        /// links, backward links and Count agree after a change.
        /// </summary>
        private static string[] HeadToTail(BubbleUpedList<string> list)
        {
            var items = new List<string>();
            for (var it = list.Head; it != null; it = it.Next)
            {
                items.Add(it.Element);
            }
            var backward = new List<string>();
            for (var it = list.Tail; it != null; it = it.Previous)
            {
                backward.Insert(0, it.Element);
            }
            Assert.Equal(items, backward);
            Assert.Equal(items.Count, list.Count);
            return items.ToArray();
        }

        [Fact]
        public void AddPutsItemAtHeadAndEnumerationRunsHeadToTail()
        {
            var list = Create("a", "b", "c");

            Assert.Equal("c", list.Head.Element);
            Assert.Equal("a", list.Tail.Element);
            Assert.Equal(new[] { "c", "b", "a" }, list.Select(item => item).ToArray());
            Assert.Equal(new[] { "c", "b", "a" }, HeadToTail(list));
        }

        [Fact]
        public void ICollectionContainsAndRemoveFindTheFirstEqualElement()
        {
            // Head to tail this is c, a, b, a, so Remove("a") must drop the a nearest the head and
            // leave c, b, a.
            var list = Create("a", "b", "a", "c");
            ICollection<string> collection = list;

            Assert.True(collection.Contains("b"));
            Assert.False(collection.Contains("z"));
            Assert.True(collection.Remove("a"));
            Assert.False(collection.Remove("z"));
            Assert.Equal(new[] { "c", "b", "a" }, HeadToTail(list));
        }

        [Fact]
        public void BubblingSwapsOneStepTowardHead()
        {
            var list = Create("a", "b", "c", "d");

            // From d, c, b, a the tail a swaps with its predecessor b; then c, the second node,
            // swaps with the head d.
            list.Bubbling(list.Tail);
            Assert.Equal(new[] { "d", "c", "a", "b" }, HeadToTail(list));
            list.Bubbling(list.Head.Next);
            Assert.Equal(new[] { "c", "d", "a", "b" }, HeadToTail(list));
            // The head has no predecessor to swap with, so the order stays as it was.
            list.Bubbling(list.Head);
            Assert.Equal(new[] { "c", "d", "a", "b" }, HeadToTail(list));
        }

        [Fact]
        public void MoveToHeadMovesTailAndMiddleElements()
        {
            var list = Create("a", "b", "c", "d");

            // From d, c, b, a, moving the tail a gives a, d, c, b; Head.Next.Next is then c, which
            // jumps in front of a.
            list.MoveToHead(list.Tail);
            Assert.Equal(new[] { "a", "d", "c", "b" }, HeadToTail(list));
            list.MoveToHead(list.Head.Next.Next);
            Assert.Equal(new[] { "c", "a", "d", "b" }, HeadToTail(list));
        }

        [Fact]
        public void RemoveUnlinksHeadTailMiddleAndOnlyElementAndLowersCount()
        {
            var list = Create("a", "b", "c", "d");

            list.Remove(list.Head);
            Assert.Equal(new[] { "c", "b", "a" }, HeadToTail(list));
            list.Remove(list.Tail);
            Assert.Equal(new[] { "c", "b" }, HeadToTail(list));
            // Adding e puts it ahead of c, so Head.Next is c and the middle node is the one
            // removed.
            list.Add("e");
            list.Remove(list.Head.Next);
            Assert.Equal(new[] { "e", "b" }, HeadToTail(list));
            list.Remove(list.Head);
            list.Remove(list.Head);
            Assert.Empty(HeadToTail(list));
            Assert.Null(list.Tail);

            // On the empty list, CopyTo with an index equal to the array length does not throw and
            // writes nothing.
            var array = new string[1];
            list.CopyTo(array, 1);
            Assert.Null(array[0]);
        }

        [Fact]
        public void RangeRemoveFromTailReturnsTheFirstRemovedElement()
        {
            var list = Create("a", "b", "c", "d");

            // From d, c, b, a, cutting two nodes removes a and b and returns b, the removed node
            // nearest the head.
            var removed = list.RangeRemoveFromTail(2);
            Assert.Equal("b", removed.Element);
            Assert.Equal(new[] { "d", "c" }, HeadToTail(list));

            // A count above Count (5 against 2) clears the list and returns the old head d.
            removed = list.RangeRemoveFromTail(5);
            Assert.Equal("d", removed.Element);
            Assert.Empty(HeadToTail(list));
            Assert.Null(list.Head);
        }

        [Fact]
        public void CopyToChecksItsBounds()
        {
            var list = Create("a", "b");

            var array = new string[3];
            // Head to tail the list is b, a. Index -1 and index 4 (past the length 3) are out of
            // range. Index 2 is in range but leaves one slot for two items.
            list.CopyTo(array, 1);
            Assert.Equal(new[] { null, "b", "a" }, array);
            Assert.Throws<ArgumentOutOfRangeException>(() => list.CopyTo(array, -1));
            Assert.Throws<ArgumentOutOfRangeException>(() => list.CopyTo(array, 4));
            Assert.Throws<ArgumentException>(() => list.CopyTo(array, 2));
        }

        [Fact]
        public void EnumerationThrowsOnceTheListChanged()
        {
            var list = Create("a", "b");

            using (var enumerator = list.GetEnumerator())
            {
                Assert.True(enumerator.MoveNext());
                // A single Bubbling step invalidates the enumerator, so even Current, which was
                // valid after MoveNext, now throws.
                list.Bubbling(list.Tail);
                Assert.Throws<InvalidOperationException>(() => enumerator.Current);
                Assert.Throws<InvalidOperationException>(() => enumerator.MoveNext());
            }
        }
    }
}
