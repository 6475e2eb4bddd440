/*
 * A lazily created process-wide singleton holding GUI navigation state, a job manager, import
 * progress and an exit flag. SetNewState pushes states onto a stack and raises StateChangedEvent,
 * and GetPreviousState unwinds that stack. AccessDbFromOtherThread records an id in CallStack and
 * passes the delegate to ExecuteCommandEvent subscribers, which are responsible for invoking it.
 */
using System.Collections.Generic;
using uPhoto;
using uCoreServices.Jobs;
using Calretec.Platform;

namespace uCoreServices {
    public class Gigant
    {
        public List<string> CallStack;
        public delegate void AccessDbFromOtherThreadDelegate();
        public delegate void OnStateChangedDelegate(uState state);
        public delegate void OnExecuteCommandDelegate(AccessDbFromOtherThreadDelegate method);

        public event OnStateChangedDelegate StateChangedEvent;
        public event OnExecuteCommandDelegate ExecuteCommandEvent;

        /// <summary>
        /// With no subscriber, the id is not recorded and the delegate is dropped without running.
        /// </summary>
        public void AccessDbFromOtherThread(string id, AccessDbFromOtherThreadDelegate method) {
            if (ExecuteCommandEvent != null)
            {
                CallStack.Add(id);
                ExecuteCommandEvent(method);
            }
        }

        private Stack<uState> _Stack;
        private List<uState> StateStack;

        public Gigant()
        {
            StateStack = new List<uState>();
            _Stack = new Stack<uState>();
            jobMgr = new JobManager();
            CallStack = new List<string>();
        }

        private static Gigant cm;
        public static Gigant Instance
        {
            get
            {
                if (cm == null)
                {
                    cm = new Gigant();
                }

                return cm;
            }
        }

        private JobManager jobMgr;
        public JobManager JobManager {
            get {
                return jobMgr;
            }
        }

        public void SetNewState(uState state)
        {
            // Without a subscriber, states are not pushed at all, so the stack only grows while
            // someone listens.
            if (StateChangedEvent != null)
            {

                if (_Stack.Count == 0)
                {
                    _Stack.Push(state);
                    StateChangedEvent(state);
                }
                else if (_Stack.Peek().SelectedObject != state.SelectedObject ||
                  _Stack.Peek().Cmd != state.Cmd)
                {
                    _Stack.Push(state);
                    StateChangedEvent(state);
                }
            }
        }

        public int StackDeep {
            get {
                return _Stack.Count;
            }
        }
        
        public void ClearStateStack()
        {
            _Stack.Clear();
        }

        /// <summary>
        /// Returns the top entry, the most recently pushed state, without removing it; throws
        /// InvalidOperationException on an empty stack.
        /// </summary>
        public uState PeekPreviousState()
        {
            uState state = _Stack.Peek();
            return state;
        }

        /// <summary>
        /// Discards the current top and then removes and returns the one below; with stack A,B,C (C
        /// on top) it returns B and leaves A. Fewer than two entries makes Pop throw.
        /// </summary>
        public uState GetPreviousState()
        {
            _Stack.Pop();
            return _Stack.Pop();
        }

        private ImportProgress _ImportProgress;
        public ImportProgress ImportProgress
        {
            get { return _ImportProgress; }
            set { _ImportProgress = value; }
        }
        private bool _TimeToExit;
        public bool TimeToExit
        {
            get { return _TimeToExit; }
            set { _TimeToExit = value; }
        }
    }
}
