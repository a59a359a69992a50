/*
 * Holds a set of float and short values as public fields; the constructor gives Tambt and barpress
 * nonzero starting values and windspd zero, and every other field stays zero.
 */
namespace ContamBase;

public class WTHDAT
{
    public float Tambt;
    public float barpress;
    public float windspd;
    public float winddir;
    public float relhum;
    public float humratio;
    public int humindex;

    public short uwd;
    public short daytyp;

    public short u_t;
    public short u_p;
    public short u_ws;

    public WTHDAT()
    {
        Tambt = 293f;
        windspd = 0f;
        barpress = 101325f;
    }
}
