/*
 * Passes messages within the process through one Rx subject: Publish pushes any object into it,
 * and Observe returns a view of it filtered by type.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Linq;

namespace Calretec.BusinessLogic
{
    public class Messages
    {
        public static Action<Exception> OnError;
        public static Messages Instance = new Messages();

        public Messages()
        {
        }

        readonly Subject<object> _subject = new Subject<object>();

        public void Publish<TMessage>(TMessage message)
        {
            Exception exx = null;
            // Subject.OnNext calls subscribers synchronously, so their exceptions surface here;
            // they go to OnError when it is set and are otherwise swallowed.
            try
            {
                _subject.OnNext(message);
            }
            catch (Exception ex)
            {
                exx = ex;
                if (OnError != null) OnError(exx);
            }
        }

        public IObservable<TMessage> Observe<TMessage>()
        {
            return _subject.OfType<TMessage>();
        }
    }
}
