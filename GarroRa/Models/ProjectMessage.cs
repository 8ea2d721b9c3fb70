/*
 * Holds a server reply made of a status flag, a string data payload, a code and a message, all
 * with lowercase property names.
 */
namespace GarroRa.Models
{
    internal class ProjectMessage
    {
        public bool status { get; set; }

        public string data { get; set; }

        public string code { get; set; }

        public string message { get; set; }
    }
}
