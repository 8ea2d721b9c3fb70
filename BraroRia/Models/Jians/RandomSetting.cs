/*
 * Plain data holding start and end values and minimum and maximum values, with no logic.
 */
namespace BraroRia.Models.Jians
{
    public class RandomSetting
    {
        public double StartValue { get; set; }

        public double EndValue { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }
    }
}
