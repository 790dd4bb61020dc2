/*
 * Wraps one string property, select, with no logic of its own.
 */
namespace NanoTwitchLeafs.Objects
{
    public class EffectObject
    {
        public string select { get; set; }
    }
}
