/*
 * Command choosing one of three nested ImageType values; an unset Image defaults to Sjx.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class InsertDefaultImageCommand : Command
    {
        public ImageType Image { get; set; }

        public enum ImageType
        {
            Sjx,
            Yx,
            Fx
        }
    }
}
