/*
 * Holds one check message tied to a row, column and level.
 */
using ContamBase.nsLevel;

namespace ContamBase
{
    class BuildingCheckError
    {
        internal int row, col;
        internal ILevel lev;
        internal string msg;
    }
}
