/*
 * Groups three integers: a brightness value with its max and min.
 */
namespace NanoTwitchLeafs.Objects
{
    public class BrightnessObject
    {
        public int Value { get; set; }
        public int Max { get; set; }
        public int Min { get; set; }
    }
}
