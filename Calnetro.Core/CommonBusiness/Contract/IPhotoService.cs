/*
 * Declares asynchronous retrieval of a photo as an ImageFile, optionally newly taken.
 */
using Calnetro.Core.CommonBusiness.Contract.Dto;
using System.Threading.Tasks;

namespace Calnetro.Core.CommonBusiness.Contract
{
    public interface IPhotoService
    {
        Task<ImageFile> GetPhoto(bool takeNew);
    }
}
