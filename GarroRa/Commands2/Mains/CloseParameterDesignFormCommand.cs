/*
 * Empty bus command whose type alone carries the request; no fields.
 */
using SyroRex.Bus;

namespace GarroRa.Commands2.Mains
{
    class CloseParameterDesignFormCommand : Command
    {
    }
}
