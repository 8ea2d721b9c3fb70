namespace GarroRa.Models
{
    /// <summary>
    /// Minimal project identity.
    /// </summary>
    public class ProjectModel
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
