/*
 * Pairs an effect string with an integer brightness, both set by the constructor and changeable
 * later.
 */
namespace NanoTwitchLeafs.Objects
{
    public class NanoleafState
    {
        public NanoleafState(string effect, int brightness)
        {
            Effect = effect;
            Brightness = brightness;
        }

        public string Effect { get; set; }
        public int Brightness { get; set; }

        public override string ToString()
        {
            // For example, effect Flames and brightness 40 give "Effect: Flames, Brightness: 40".
            return $"Effect: {Effect}, Brightness: {Brightness}";
        }
    }
}
