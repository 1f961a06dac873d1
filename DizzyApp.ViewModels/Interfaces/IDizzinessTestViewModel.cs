/*
 * The test page calls Init when it starts and SaveDizzinessTest before it moves on to the training
 * program.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IDizzinessTestViewModel : IBaseViewModel
    {
        List<DizzinessTest> AllSteps { get; set; }
        Task Init();
        Task SaveDizzinessTest();
    }
}
