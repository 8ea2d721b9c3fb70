/*
 * Gives a minimal unit project reference; OpenProjectModel.UnitProjectModel is a different type
 * that adds rights.
 */
namespace GarroRa.Models
{
    public class UnitProjectModel
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
