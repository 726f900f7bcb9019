/*
 * Pairs a file name with its raw byte contents.
 */
namespace Calnetro.Core.CommonBusiness.Contract.Dto
{
    public class ImageFile
    {
        public string FileName {get; set;}

        public byte[] FileData { get; set; }
    }
}
