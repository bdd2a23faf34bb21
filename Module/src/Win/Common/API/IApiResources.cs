/*
 * Disposable contract for a client bound to BaseURI whose get, post, put and delete calls return a
 * task of the caller's type T.
 */
namespace Win.Common.API
{
    using System;
    using System.Threading.Tasks;

    public interface IApiResources: IDisposable
    {
        string BaseURI { get; set; }

        Task<T> GetAsync<T>();

        Task<T> GetAsync<T>(params string[] pars);

        Task<T> PostAsync<T>(object data);
        Task<T> PutAsync<T>(object data);
        Task<T> DeleteAsync<T>(string id);
    }
}
