/*
 * A bus command carrying an info id, a PDF file path and three link strings, none of them checked
 * here.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class SaveQueueWorkResultCommand : Command
    {
        public long InfoId { get; set; }
        public string PdfFilePath { get; set; }
        public string Link { get; set; }
        public string BydLink { get; set; }
        public string YsLink { get; set; }
    }
}
