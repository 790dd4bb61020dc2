/*
 * Lists the two command kinds, whose names are stored and compared as text.
 */
namespace NanoTwitchLeafs.Enums
{
    public enum CommandTypeEnum
    {
        Color,
        Effect
    }
}
