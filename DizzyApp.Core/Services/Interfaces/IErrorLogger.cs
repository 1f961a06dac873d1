/*
 * Sends an exception caught on the client to the backend.
 */
using System;
using System.Threading.Tasks;

namespace DizzyApp.Core.Services.Interfaces
{
    public interface IErrorLogger
    {
        Task LogErrorToBackend(Exception clientException);
    }
}
