/*
 * A plain holder of four public integer fields, with no behavior.
 */
namespace ContamBase
{
    internal class clsScanSeg
    {
        public int y;
        public int xl;
        public int xr;
        public int dy;
    }
}
