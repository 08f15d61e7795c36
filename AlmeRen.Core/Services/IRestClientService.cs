/*
 * Contract for a generic async GET built from a base URL, a URL addon and parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeRen.Core.Services
{
    public interface IRestClientService
    {
        Task<T> GetAsync<T>(IDictionary<string, object> parameters,string baseUrl,string urlAddon) where T : new();
    }
}
