/*
 * Asynchronously loads and saves one object of a class type with a parameterless constructor.
 */
using System.Threading.Tasks;

namespace ELDANOR.App.Core.Interfaces
{
    public interface IStorage<T> where T : class, new()
    {
        Task<T> Load();

        Task Save(T data);
    }
}
