/*
 * A linked-list first-in-first-out queue that uses Interlocked compare-and-swap instead of locks.
 * Enqueue links a new node after the last reachable node and then moves tail to it. Dequeue swings
 * head forward past a sentinel node and returns the value of the node that becomes the new
 * sentinel. The constructor creates the first sentinel so head and tail are never null.
 */
using System.Threading;

namespace LockFreeQueue
{
    public class LockFreeQueue<T>
    {
        /// <summary>
        ///  内存队列链表结构
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        class Node<T1> {
            public T1 value;
            public Node<T1> next;
        }

        /// <summary>
        /// head is always a sentinel whose value is not returned; the oldest queued item is
        /// head.next.
        /// </summary>
        Node<T> head;//指向链表头
        Node<T> tail;//指向链表尾
        int count;//链表节点计数

        public LockFreeQueue()
        {
            head = new Node<T>();
            tail = head;//指向同一个数据节点
        }

        public int Count
        {
            get
            {
                return count;
            }
        }

        public void Enqueue(T item)//添加节点到链表的尾部
        {
            Node<T> QueueItem = new Node<T>();
            QueueItem.value = item;
            QueueItem.next = null;
            Node<T> currentTail = null;
            bool Added = false;
            do
            {
                currentTail = tail;//获取队列尾
                #region  找到链表中的最后节点
                while (currentTail.next != null)
                {
                    currentTail = currentTail.next;
                }
                #endregion
                Node<T> xchgCurrentTail = Interlocked.CompareExchange(
                   ref currentTail.next, QueueItem, null);
                // CompareExchange returns null only when the link succeeded, and then
                // currentTail.next is the new node, so the two differ; on failure it returns the
                // node another thread linked, which equals currentTail.next, and the loop retries.
                if (xchgCurrentTail != currentTail.next)
                {
                    Added = true;
                }
            } while (!Added);
            // tail is only a starting hint: the walk above finds the true end even when tail lags.
            // count rises after linking, so Count can briefly trail the list.
            Interlocked.Exchange(ref tail, QueueItem);
            Interlocked.Increment(ref count);
        }


        public T Dequeue()//从头部移除数据节点
        {
            bool dequeued = false;
            Node<T> currentHead = null;
            Node<T> next = null;
            do
            {
                currentHead = head;
                next = head.next;
                // An empty queue returns default(T), for example 0 for int, so a stored default
                // value looks the same as empty.
                if (next == null)
                {
                    return default(T);
                }
                Node<T> xchgHead = Interlocked.CompareExchange(
               ref head, next, currentHead);
                if (xchgHead == currentHead)
                {
                    dequeued = true;
                }

            } while (!dequeued);
            Interlocked.Decrement(ref count);
            return next.value;
        }
    }
}
