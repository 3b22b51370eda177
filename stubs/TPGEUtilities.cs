// Stand-in for the TPGEUtilities library, which no registry serves: only the enum that
// uctrlScope uses (cIts.RGSEmulatorVersion).
namespace TPGEUtilities
{
    public enum eRGS2000Versions
    {
    }
}
