/*
 * Contract for reading and writing one user's points by username.
 */
using NanoTwitchLeafs.Objects;

namespace NanoTwitchLeafs.Controller
{
    public interface IPointRepository
    {
        int GetPoints(string username);
        void WritePoints(string username, int points);
    }
}
