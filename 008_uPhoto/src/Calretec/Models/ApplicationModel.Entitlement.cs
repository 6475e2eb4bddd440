using System.Threading.Tasks;

namespace Calretec.Models
{
    public partial class ApplicationModel
    {
        /// <summary>
        /// Run at start once the library opens. The registration entry the library stores (entry 1)
        /// is read where it is checked (DistanceService), so no copy is kept here; nothing here
        /// grants a licence.
        /// </summary>
        internal Task RefreshEntitlementStateAsync() => Task.CompletedTask;
    }
}
