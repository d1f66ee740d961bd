/*
 * Keeps ordered lists of delegates or listener objects and calls them in the order they were
 * added. TParamActions owns the linked list and its Add, Rmv, Foreach and Clear; each subclass
 * adds a Fire method for one delegate or listener shape. The Fire loops read the next node before
 * each call, so a handler can remove itself while it is being fired without ending the loop.
 * Param1Funcs stops at the first handler that returns true.
 */
namespace Util
{
    using ExtraConstraints;
    using System;
    using System.Collections.Generic;

    public class TParamActions<[DelegateConstraint] T>
    {
        #region Variables

        /// <summary>
        /// Public so subclasses and callers can walk it; readonly fixes only the list reference,
        /// while its contents still change through Add, Rmv and Clear.
        /// </summary>
        public readonly  LinkedList<T>  m_delegators = new LinkedList<T>();

        #endregion


        #region Functions

        public void Add(T act)
        {
            // Entries are compared with Equals, so delegates follow Delegate rules and listener
            // objects their own equality.
            LinkedListNode<T> next;
            for (LinkedListNode<T> node = m_delegators.First; node != null; node = next)
            {
                next = node.Next;
                // Delegate equality matches on target and method, so two separately created
                // delegates for the same method on the same object count as equal and the second
                // Add is skipped.
                if (Equals(node.Value, act))
                {
                    return;
                }
            }

            // New entries go to the end, which fixes the firing order as the order of first
            // addition.
            m_delegators.AddLast(act);
        }

        public void Rmv(T act)
        {
            LinkedListNode<T> next;
            for (LinkedListNode<T> node = m_delegators.First; node != null; node = next)
            {
                next = node.Next;

                // Only the first equal entry is removed; with no match the list is left unchanged.
                if (Equals(node.Value, act))
                {
                    m_delegators.Remove(node);
                    break;
                }
            }
        }

        public void Foreach(Action<T> fa)
        {
            // Walks from first to last, passing each stored entry to fa.
            for (LinkedListNode<T> node = m_delegators.First; node != null; node = node.Next)
            {
                fa(node.Value);
            }
        }

        public void Clear()
        {
            m_delegators.Clear();
        }

        public bool IsEmpty()
        {
            return m_delegators.Count <= 0;
        }
        #endregion

    };

    public class ParamActions : TParamActions<Action>
    {
        #region Functions
        public void Fire()
        {
            LinkedListNode<Action> next;
            for (LinkedListNode<Action> node = m_delegators.First;
                node != null;
                node = next)
            {
                // Taking Next before the call keeps the walk valid if this handler removes its own
                // node.
                next = node.Next;
                node.Value();
            }
        }
        #endregion
    };

    public class Param1Actions<TSender> : TParamActions<Action<TSender>>
    {
        #region Function
        public void Fire(TSender sender)
        {
            LinkedListNode<Action<TSender>> next;
            for (LinkedListNode<Action<TSender>> node = m_delegators.First; node != null; node = next)
            {
                next = node.Next;
                node.Value(sender);
            }
        }
        #endregion
    }

    public class Param2Actions<TSender, TArg> : TParamActions<Action<TSender, TArg>>
    {
        #region Function

        public void Fire(TSender sender, TArg args)
        {
            LinkedListNode<Action<TSender, TArg>> next;
            for (LinkedListNode<Action<TSender, TArg>> node = m_delegators.First; node != null; node = next)
            {
                next = node.Next;
                node.Value(sender, args);
            }
        }

        #endregion
    }

    public class Param1Funcs<TSender> : TParamActions<Func<TSender, bool>>
    {
        #region Function

        public bool Fire(TSender sender)
        {
            LinkedListNode<Func<TSender, bool>> next;
            for (LinkedListNode<Func<TSender, bool>> node = m_delegators.First; node != null; node = next)
            {
                next = node.Next;
                // Short-circuits: handlers after the first one that returns true are not called,
                // and an empty list gives false.
                if (node.Value(sender))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
    /// <summary>
    /// Same add-once list as TParamActions, but it uses the element type's own equality instead of
    /// delegate comparison.
    /// </summary>
    public class ListenerSet<T> where T : class
    {
        #region Varible

        public readonly LinkedList<T> m_delegators = new LinkedList<T>();

        #endregion


        #region Functions

        public void Add(T act)
        {
            // Contains scans the whole list, so each Add takes time linear in the number of
            // listeners.
            if (!m_delegators.Contains(act))
            {
                m_delegators.AddLast(act);
            }
        }

        public void Rmv(T act)
        {
            // LinkedList.Remove drops the first equal entry and does nothing if none is present.
            m_delegators.Remove(act);
        }

        public void Clear()
        {
            m_delegators.Clear();
        }

        public bool IsEmpty()
        {
            return m_delegators.Count <= 0;
        }
        #endregion
    };

    /// <summary>
    /// Fires IListener objects instead of delegates, using the same next-before-call loop.
    /// </summary>
    public class Listeners0 : TParamActions<IListener>
    {
        #region Functions
        public void Fire()
        {
            LinkedListNode<IListener> next;
            for (LinkedListNode<IListener> node = m_delegators.First; node != null; node = next)
            {
                next = node.Next;
                node.Value.Fire();
            }
        }
        #endregion
    };

    public class Listeners1<T> : TParamActions<IListener<T>>
    {
        #region Functions
        public void Fire(T t)
        {
            LinkedListNode<IListener<T>> next;
            for (LinkedListNode<IListener<T>> node = m_delegators.First; node != null; node = next)
            {
                next = node.Next;
                node.Value.Fire(t);
            }
        }

        #endregion
    };
}
