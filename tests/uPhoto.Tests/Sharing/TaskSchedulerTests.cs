using System.Threading.Tasks;
using Scheduler = Calretec.BusinessLogic.TaskScheduler.TaskScheduler;
using Xunit;

namespace uPhoto.Tests.Sharing
{
	public class TaskSchedulerTests
	{
		[Fact]
		public async Task StopRightAfterStartEndsTheOneQueueLoop()
		{
			Scheduler scheduler = Scheduler.Instance;
			scheduler.Start();
			// The loop is running as soon as Start returns, and a second Start starts no other.
			Assert.True(scheduler.IsRunning());
			scheduler.Start();

			await scheduler.StopAsync();

			Assert.False(scheduler.IsRunning());
		}
	}
}
