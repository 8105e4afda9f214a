/*
 * Keeps a list of keyed callback entries and runs the ones whose type matches when Action is
 * called. Entries implement ACT. The UIAction variants wrap a delegate with zero, one or two
 * stored arguments and can clear themselves after one call. Spent entries stay in the list and are
 * skipped until the parameterless Remove prunes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRefresh
{
    struct VAL
    {
        public VAL(int key, UIRefresh.ACT act)
        {
            this.key = key;
            this.act = act;
        }

        public int key;
        public ACT act;
    }

    /// <summary>
    /// Entries stay in registration order, and the same key may be registered more than once.
    /// </summary>
    List<VAL> list = new List<VAL>(64);

    public bool Register(int key, UIRefresh.ACT act)
    {
        // A null ACT is refused with false, so the list never holds null entries that Action would
        // dereference.
        if (null == act)
            return false;

        list.Add(new VAL(key, act));
        return true;
    }

    public void Remove(int key)
    {
        // Removes every entry with this key, not just the first.
        list.RemoveAll((val) => { return val.key == key; });
    }

    public void Remove()
    {
        list.RemoveAll((val) => { return false == val.act.isValid; });
    }

    public void Clear()
    {
        list.Clear();
    }

    public void Action(int type)
    {       
        // Callbacks must not Register or Remove on this instance, because List's foreach
        // enumerator throws when the list changes during the loop.
        foreach (var val in list)
        {
            if (type != val.act.type)
                continue;
            // Skips entries whose action is null, including one-shot entries that have already
            // fired.
            if (val.act.isValid)
                val.act.Action();
        }
    }

    public interface ACT
    {
        int type { get; }
        bool isValid { get; }
        void Action();
    }

    public class UIAction : ACT
    {
        public UIAction(int type, Action action, bool isOnlyOne = false)
        {
            this.type = type;
            this.action = action;
            this.isOnlyOne = isOnlyOne;
        }
        
        public int type { get; private set; }
        public Action action { get; private set; }        
        public bool isValid { get { return null != action; } }
        public bool isOnlyOne { get; private set;  }        

        public void Action()
        {
            if (isValid)
            {
                action();
                // Clearing the delegate makes isValid false, so later Action calls skip this entry
                // and Remove() drops it.
                if (isOnlyOne)
                    action = null;
            }
        }
    }
    
    public class UIAction<T> : ACT
    {
        public UIAction(int type, Action<T> action, T arg, bool isOnlyOne = false)
        {
            this.type = type;
            this.action = action;
            // The argument is captured at construction, and each call passes that same value.
            this.arg = arg;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action<T> action { get; private set; }
        public T arg { get; private set; }
        public bool isValid { get { return null != action; } }
        public bool isOnlyOne { get; private set; }

        public void Action()
        {
            if (isValid)
            {
                action(arg);
                if (isOnlyOne)
                    action = null;
            }
        }
    }

    public class UIAction<T1, T2> : ACT
    {
        public UIAction(int type, Action<T1, T2> action, T1 arg1, T2 arg2, bool isOnlyOne = false)
        {
            this.type = type;
            this.action = action;
            this.arg1 = arg1;
            this.arg2 = arg2;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action<T1, T2> action { get; private set; }
        public T1 arg1 { get; private set; }
        public T2 arg2 { get; private set; }
        public bool isValid { get { return null != action; } }
        public bool isOnlyOne { get; private set; }

        public void Action()
        {
            if (isValid)
            {
                action(arg1, arg2);
                if (isOnlyOne)
                    action = null;
            }
        }
    }
}
