/*
 * A job that queues for its turn, names itself as closing, and finishes at once with size one.
 */
using uCoreServices.Jobs;
using uPhoto;

namespace uPhoto.Jobs
{
    public class Job_Shutdown : Job
    {
        public override string ClassName()
        {
            return "Job_Shutdown";
        }

        public override void Start()
        {
            WaitForTurn(TR.Jobs.Closing_Calretec);

            
            mbIsRunning = true;
            msName = TR.Jobs.Closing_Calretec;
            SetJobSizeNoEvent(1);
            IsAlive = false;
        }
    }
}
