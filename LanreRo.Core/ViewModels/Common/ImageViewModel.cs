/*
 * Presents one ImageFile, taken from the session under ImageKey when Init runs. Disposal only
 * defers to the base view model.
 */
using Calnetro.Core.CommonBusiness.Contract.Dto;

namespace LanreRo.Core.ViewModels.Common
{
    public class ImageViewModel : BaseViewModel
    {

        public ImageViewModel() : base()
        {
        }

        public void Init()
        {
            Image = Session.Get<ImageFile>(ImageKey);
        }

        public ImageFile Image { get; set; }

        public override void DisposeImpl()
        {
            base.DisposeImpl();
        }
    }
}
