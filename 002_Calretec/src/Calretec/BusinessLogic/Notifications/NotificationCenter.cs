/*
 * Delivers queued notifications to a handler on a form's UI thread. Callers add them with
 * PushNotification, under a lock on the queue. A background thread takes one item per pass, hands
 * it to the handler through the form's Invoke, and then sleeps 100 ms. Stop sets a flag that ends
 * this loop.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Calretec.BusinessLogic.Notifications;
using System.Threading;

namespace Calretec.BusinessLogic.Notifications
{
    public delegate void NotificationEventDelegate(NotificationBase obj);
    
    /// <summary>
    /// publishes notifications to TrayIcon, via invoking control
    /// </summary>
    public class NotificationCenter
    {        
        /// <summary>
        /// Set only by Stop and read once per pass of the loop, so a notification that is already
        /// being handed over still finishes first.
        /// </summary>
        private bool BT_interrupt = false;
        private Thread              BackgroundCheckNotifiactions;
        internal Queue<NotificationBase> NotificationProcessingQueue;

        private NotificationEventDelegate Handler;

        public NotificationCenter(NotificationEventDelegate notificationHandler, Form formToInvoke)
        {
            // The static Instance points to the most recently constructed center.
            Instance = this;

            Handler = notificationHandler;
            NotificationProcessingQueue = new Queue<NotificationBase>();

            BackgroundCheckNotifiactions = new Thread(this.Runningthread);
            BackgroundCheckNotifiactions.IsBackground = true;
            BackgroundCheckNotifiactions.Priority = ThreadPriority.Lowest;

            // Assigned before Start, so the thread has the form to invoke on before its loop
            // begins.
            this.formToInvoke = formToInvoke;

            BackgroundCheckNotifiactions.Start();
        }
        public static NotificationCenter Instance;
        private Form formToInvoke;

        /// <summary>
        /// stops notification processing
        /// </summary>
        public void Stop()
        {
            BT_interrupt = true;
        }

        /// <summary>
        /// pushes notification to queue
        /// </summary>
        /// <param name="obj"></param>
        public void PushNotification(NotificationBase obj)
        {
            lock (NotificationProcessingQueue)
            {
                NotificationProcessingQueue.Enqueue(obj);
            }
        }


        private void Runningthread()
        {
            while (!BT_interrupt)
            {
                NotificationBase notification = null;

                if (NotificationProcessingQueue.Count > 0)
                {
                    lock (NotificationProcessingQueue)
                    {
                        notification = NotificationProcessingQueue.Dequeue();
                    }
                }
                
                if (notification != null)
                {
                    // Invoke runs the handler on the form's UI thread and waits for it to return,
                    // so notifications are delivered one at a time.
                    this.formToInvoke.Invoke(this.Handler, new object[] { notification });
                }

                // Sleeps even after a delivery, so at most about ten notifications per second are
                // passed on.
                Thread.Sleep(100);
            }
        }
    }
}
